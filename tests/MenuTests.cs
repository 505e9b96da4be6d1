/*
 * Checks the menu screen and the level and weapon readers through the shared Play driver: the
 * readers against small data files, the window and menu assets, the arrow buttons and their
 * bounds, the Quit button ending the run, the corner button starting an external program once, and
 * Start building a match from the chosen settings. Input goes through real mouse clicks at window
 * coordinates, and settings are read from Game1's private fields by reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static _7GameDevelopmentandDesign.Tests.Play;

namespace _7GameDevelopmentandDesign.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MapReaderReadsLevelAndWeaponFilesInOrder()
        {
            Menu(game =>
            {
                // The game's own content manager loads the models named in the files.
                ContentManager content = Get<ContentManager>(game, "content");
                Obstical[] level = MapReader.ReadText(Path.Combine(Root, "tests/data/level.txt"), content);
                Weapon[] weapons = MapReader.ReadWeaponDef(Path.Combine(Root, "tests/data/weapons.txt"), content);

                // Level entries keep file order and the last one's location is (120,0,150); each
                // obstacle's first sphere, moved to its location, contains it.
                Assert.Equal(new[] { "wall", "SPAWN", "crate", "pillar" }, level.Select(o => o.name));
                Assert.Equal(new Vector3(120, 0, 150), level[level.Length - 1].location);
                Assert.All(level, o => Assert.Equal(ContainmentType.Contains, o.spheres[0].Contains(o.location)));

                // Railgun's bullet carries the weapon's damage, 100; isRay comes from the fifth
                // column, true for Railgun and false for Sword, and the last part model is loaded.
                Assert.Equal(new[] { "Railgun", "Sword" }, weapons.Select(w => w.name));
                Weapon rail = weapons[0];
                Assert.Equal(new[] { 100, 60, 6, 100 }, new[] { rail.damage, rail.fireRate, rail.ammo, rail.bullet.damage });
                Assert.True(rail.bullet.isRay);
                Assert.False(weapons[1].bullet.isRay);
                Assert.NotNull(rail.larmb);
            });
        }

        [Fact]
        public void StartOpensTheMenuWithMusic()
        {
            Menu(game =>
            {
                // An 800 by 600 back buffer, the menu font and four thumbnails are ready once the
                // menu is up.
                Assert.Equal("THEREALDEAL", game.Window.Title);
                Assert.Equal(new Rectangle(0, 0, 800, 600), game.GraphicsDevice.Viewport.Bounds);
                Assert.NotNull(Get<SpriteFont>(game, "nioce"));
                Assert.Equal(4, Get<Texture2D[]>(game, "thumbs").Count(t => t != null));
                // The music's wave lasts a tenth of a second: it plays on only by looping.
                Thread.Sleep(300);
                Frames(game, 10);
                Assert.True(game.menuMusic.IsPlaying);
                Assert.True(Game1.menu);
            });
        }

        [Fact]
        public void ArrowsStepTheSettingsWithinTheirBounds()
        {
            Menu(game =>
            {
                // 615,155 lowers the enemy count and stops at 1; 615,125 raises it only once even
                // when held five frames, and thirty more raises stop at 25.
                Click(game, 615, 155);
                Assert.Equal(1, Get<int>(game, "enemyCount"));
                Click(game, 615, 125, frames: 5);
                Assert.Equal(2, Get<int>(game, "enemyCount"));
                for (int i = 0; i < 30; i++)
                    Click(game, 615, 125);
                Assert.Equal(25, Get<int>(game, "enemyCount"));

                // Five raises of the background from 0 and then one lowering are expected to end
                // at 2, which a top of 3 gives.
                for (int i = 0; i < 5; i++)
                    Click(game, 615, 225);
                Click(game, 615, 255);
                Assert.Equal(2, Get<int>(game, "whichBackground"));

                // The level steps stop at 3 going up and at 0 going down.
                for (int i = 0; i < 5; i++)
                    Click(game, 615, 325);
                Assert.Equal(3, Get<int>(game, "whichLevel"));
                for (int i = 0; i < 5; i++)
                    Click(game, 615, 355);
                Assert.Equal(0, Get<int>(game, "whichLevel"));

                // Resting five frames on the Quit spot sets count to 1; moving off sets it back to
                // 0.
                MoveTo(game, 100, 520);
                Frames(game, 5);
                Assert.Equal(1, Get<int>(game, "count"));
                MoveTo(game, 300, 400);
                Frames(game, 1);
                Assert.Equal(0, Get<int>(game, "count"));
            });
        }

        [Fact]
        public void QuitEndsTheRun()
        {
            Menu(game =>
            {
                // A fresh game is run with the button held over Quit; the timer exits it after ten
                // seconds and sets stopped, so a Run that returns by itself leaves stopped false.
                bool stopped = false;
                MoveTo(game, 100, 520);
                Xdotool("mousedown 1");
                using (Timer watchdog = new Timer(state => { stopped = true; game.Exit(); }, null, 10000, Timeout.Infinite))
                    game.Run();
                Xdotool("mouseup 1");
                Assert.False(stopped);
            }, fresh: true);
        }

        [Fact]
        public void StickmanStartsTheLevelEditor()
        {
            // The editor is faked by a shell script whose file name is the Windows path, a single
            // name on Linux; found through PATH, it appends the stub's output to editor.txt.
            string folder = Directory.CreateTempSubdirectory().FullName;
            string output = Path.Combine(folder, "editor.txt");
            string editor = Path.Combine(folder, "C:\\THEREALDEAL\\LEETSauce\\LeetSauce v1.0.exe");
            File.WriteAllText(editor, "#!/bin/sh\nexec '" + Root + "/stubs/LeetSauce.sh' >> '" + output + "'\n");
            File.SetUnixFileMode(editor, UnixFileMode.UserRead | UnixFileMode.UserExecute);
            Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));
            Menu(game =>
            {
                // Held for five frames, it starts one editor.
                Click(game, 785, 585, frames: 5);
                // Waits up to five seconds, 100 times 50 ms, for the stub's line, then half a
                // second more so a second start would also show; a single line proves one start,
                // and the menu stays up.
                for (int i = 0; i < 100 && !(File.Exists(output) && File.ReadAllText(output).Contains("LeetSauce")); i++)
                    Thread.Sleep(50);
                Thread.Sleep(500);
                Assert.Contains("LeetSauce level editor", Assert.Single(File.ReadAllLines(output)));
                Frames(game, 5);
                Assert.True(Game1.menu);
            });
        }

        [Fact]
        public void StartBuildsTheChosenMatch()
        {
            Menu(game =>
            {
                // Two raises give three enemies and one level raise picks level 1, expected to
                // load biglevel.txt; Start then places 20 pickups of the first six weapons inside
                // the far corner, not all in one column, and leaves the player empty-handed.
                Click(game, 615, 125);
                Click(game, 615, 125);
                Click(game, 615, 325);
                Click(game, 60, 210);

                Assert.True(Game1.made);
                Obstical[] level = Get<Obstical[]>(game, "obsticals");
                Assert.Equal(File.ReadAllLines("C:/THEREALDEAL/Levels/biglevel.txt").Length, level.Length);
                Vector3 corner = level[level.Length - 1].location;
                Weapon[] weapons = Get<Weapon[]>(game, "weapons");
                Pickup[] pickups = Get<Pickup[]>(game, "pickups");
                Assert.Equal(20, pickups.Length);
                Assert.All(pickups, p => Assert.Contains(p.name, weapons.Take(6).Select(w => w.name)));
                Assert.All(pickups, p => Assert.True(p.location.X < corner.X && p.location.Z < corner.Z));
                Assert.True(pickups.Select(p => p.location.X).Distinct().Count() > 1);
                Assert.Equal(3, Get<AI[]>(game, "enemies").Count(e => e != null));
                Player player = Get<Player>(game, "player");
                Assert.All(new[] { player.rarm, player.larm, player.rarmb, player.larmb }, w => Assert.Equal("No Weapon", w.name));
            });
        }
    }
}
