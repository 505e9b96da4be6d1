using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace _7GameDevelopmentandDesign.Tests
{
    /// <summary>
    /// Runs a Game1, made as Program makes it, one frame at a time on one thread (MonoGame keeps its
    /// GL calls on the thread that made the first game). The mouse is moved and pressed on the X
    /// display with xdotool; the held keys are handed to MonoGame's keyboard.
    /// </summary>
    static class Play
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        public static readonly string Root;

        static Play()
        {
            // The game reads C:/THEREALDEAL/ from the repository root, where the start runs it.
            Root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(Root, "C:")))
                Root = Path.GetDirectoryName(Root);
            Directory.SetCurrentDirectory(Root);
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
        }

        static Game1 shared;

        /// <summary>
        /// Game1 on its menu as a start leaves it. The tests share one game, as the program has one:
        /// Mesa's llvmpipe crashed after a handful of games made in one process. A fresh one is for
        /// a test that ends the game's run.
        /// </summary>
        public static void Menu(Action<Game1> body, bool fresh = false)
        {
            ExceptionDispatchInfo error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    Game menu = Game1.game1;
                    Game1 game = shared;
                    if (game == null || fresh)
                        game = new Game1();
                    if (!fresh)
                        shared = game;
                    game.IsFixedTimeStep = false;
                    Game1.menu = true;
                    Game1.go = Game1.made = Game1.buy = false;
                    foreach (string setting in new[] { "whichBackground", "whichLevel", "count", "clickLatch" })
                        typeof(Game1).GetField(setting, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, 0);
                    typeof(Game1).GetField("enemyCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, 1);
                    Frames(game, 2);
                    body(game);
                }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                Hold();
                done.Set();
            });
            done.Wait();
            if (error != null) error.Throw();
        }

        /// <summary>
        /// A match begun with the menu's Start button. Start scatters the pickups, and an enemy may
        /// take one on its first step: it is begun again until none did, and the pickups are then set
        /// in a column on the far side, away from the spawn.
        /// </summary>
        public static void Match(Action<Game1> body)
        {
            Menu(game =>
            {
                Click(game, 60, 210);
                for (int i = 0; i < 20 && Get<AI[]>(game, "enemies").Any(e => e.rarm.name != "Pistol"); i++)
                {
                    Hold(Keys.Escape);
                    Frames(game, 1);
                    Hold();
                    Frames(game, 1);
                    Click(game, 60, 210);
                }
                Pickup[] pickups = Get<Pickup[]>(game, "pickups");
                float x = Get<Obstical[]>(game, "obsticals").Last().location.X - 24;
                for (int i = 0; i < pickups.Length; i++)
                    pickups[i] = new Pickup(true, 0, pickups[i].visual, pickups[i].name, new Vector3(x, 0, 20 + 8 * i));
                body(game);
            });
        }

        /// <summary>Each frame first takes in the window's events, as MonoGame's own loop does.</summary>
        public static void Frames(Game1 game, int count)
        {
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            MethodInfo events = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < count; i++)
            {
                events.Invoke(platform, null);
                game.RunOneFrame();
            }
        }

        public static void MoveTo(Game1 game, int x, int y)
        {
            Rectangle window = game.Window.ClientBounds;
            // The last pixel is a relative move: SDL takes the pointer's place from input events,
            // and xdotool's absolute move warps the pointer without one.
            Xdotool("mousemove " + (window.X + x - 1) + " " + (window.Y + y) + " mousemove_relative 1 0");
        }

        /// <summary>Holds the button down for the given frames, then one frame released.</summary>
        public static void Click(Game1 game, int x, int y, int button = 1, int frames = 1)
        {
            MoveTo(game, x, y);
            Xdotool("mousedown " + button);
            Frames(game, frames);
            Xdotool("mouseup " + button);
            Frames(game, 1);
        }

        public static void Hold(params Keys[] keys)
        {
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new List<Keys>(keys) });
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Xdotool(string arguments)
        {
            using (Process process = Process.Start("xdotool", arguments))
                process.WaitForExit();
        }
    }
}
