/*
 * Runs a menu-then-play loop steered by the static flags menu, go and made. While menu is true,
 * Draw hit-tests the mouse against fixed rectangles so the player can pick an enemy count,
 * background and level, and clicking start sets go and clears menu. The next Update sees go, reads
 * the level and weapon files through MapReader, builds the pickups, enemies and player, then
 * clears go and sets made. From then on Update moves the player and enemies each frame, and Draw,
 * gated on made, pushes the player off obstacles, applies sword and bullet hits and weapon
 * pickups, then renders the world.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _7GameDevelopmentandDesign
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;

        /// <summary>
        /// Built over Services in the constructor, so every asset path in this class carries its
        /// own "Content/" prefix; UnloadGraphicsContent releases everything loaded through it.
        /// </summary>
        ContentManager content;

        SpriteBatch spriteBatch;

        /// <summary>
        /// Null until the go branch in Update builds it; Update and Draw only use it once menu is
        /// false or made is true.
        /// </summary>
        Player player;

        /// <summary>
        /// Spawn point handed to the Player constructor when a level is built.
        /// </summary>
        Vector3 modelPosition = new Vector3(50, 0, 50);

        /// <summary>
        /// Initialize creates this with enemiesTotal still at its default of 0, and the start
        /// button re-creates it with the chosen count before the go branch fills it.
        /// </summary>
        AI[] enemies;

        public static Game game1 = new Game();

        /// <summary>
        /// Replaced by MapReader.ReadText when a level starts; the code treats the last element's
        /// location as the far corner of the map, bounding pickup placement and the out-of-bounds
        /// respawn.
        /// </summary>
        Obstical[] obsticals = new Obstical[56625];

        /// <summary>
        /// Replaced by MapReader.ReadWeaponDef; pickups draw a weapon index from 0 to 5, so the
        /// weapon file needs at least six entries.
        /// </summary>
        Weapon[] weapons = new Weapon[1];

        /// <summary>
        /// Twenty pickup slots, each filled when a level starts.
        /// </summary>
        Pickup[] pickups = new Pickup[20];

        /// <summary>
        /// Stays 0 until start is clicked, then takes the value of enemyCount.
        /// </summary>
        int enemiesTotal;

        /// <summary>
        /// While menu is true, the menu is drawn and takes input. Go is a one-shot request that the
        /// next Update handles by building the level. Made lets Draw render the world. Buy adds the
        /// shop overlay when menu is false.
        /// </summary>
        public static bool menu = true, go = false, made = false, buy = false;

        /// <summary>
        /// Four level base names indexed by whichLevel; each forms the path
        /// C:/THEREALDEAL/Levels/&lt;name&gt;.txt.
        /// </summary>
        string[] levels;

        Texture2D menubackground;

        /// <summary>
        /// Shares its indices with backgrounds; both are selected by whichBackground, which the
        /// menu keeps from 0 to 3.
        /// </summary>
        Texture2D[] thumbs;

        Texture2D[] backgrounds;

        Texture2D start, quit, custom, up, down, cursor, shop, armorButton, enemiesButton, backgroundButton, level,help,leetsauce,dom,flashdam;

        /// <summary>
        /// Count limits the hover sound to one play per entry over start or quit. ClickLatch makes
        /// a held click act once. EnemyCount ranges from 1 to 25. WhichBackground and whichLevel
        /// range from 0 to 3.
        /// </summary>
        int count = 0, clickLatch = 0 ,enemyCount = 1, whichBackground = 0, whichLevel = 0;

        public AudioEngine audioEngine;
        public WaveBank waveBank;
        public static SoundBank soundBank;
        SpriteFont nioce; 
        public static BoundingSphere tempSphere;

        /// <summary>
        /// Kept as a Cue handle, unlike the one-shot intro cue, so the go branch can pause it and
        /// the menu can resume it.
        /// </summary>
        public Cue menuMusic;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // The menu rectangles and the full-screen draws hard-code 800 by 600, so they only
            // line up at this size.
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            content = new ContentManager(Services);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            Window.AllowUserResizing = false;
            Window.Title = "THEREALDEAL";
   
            // The engine must exist before the banks that take it; the wave bank holds the audio
            // data the sound bank's cues play.
            audioEngine = new AudioEngine("Content\\sounds.xgs");
            waveBank = new WaveBank(audioEngine, "Content\\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, "Content\\Sound Bank.xsb");
            // EnemiesTotal is 0 here, so this array is empty until the start button replaces it.
            enemies = new AI[enemiesTotal];
            // Fire-and-forget intro cue; no handle is kept, so it cannot be stopped later.
            soundBank.PlayCue("therealdeal");
            menuMusic = soundBank.GetCue("technobeat-extended_version");
            menuMusic.Play();

            // All three arrays hold four entries, matching the upper bound of 3 that the menu
            // arrows allow for whichBackground and whichLevel.
            backgrounds = new Texture2D[4];

            thumbs = new Texture2D[4];

            levels = new string[4];

            // In XNA, base.Initialize calls LoadContent, so the arrays above must already exist
            // before the loads fill them.
            base.Initialize();
        }

        /// <summary>
        /// Load your graphics content.  If loadAllContent is true, you should
        /// load content from both ResourceManagementMode pools.  Otherwise, just
        /// load ResourceManagementMode.Manual content.
        /// </summary>
        /// <param name="loadAllContent">Which type of content to load.</param>
        protected override void LoadContent()
        {
            // Passes true, so the font needed by the menu's DrawString is always loaded.
            LoadGraphicsContent(true);
        }

        protected void LoadGraphicsContent(bool loadAllContent)
        {


            menubackground = content.Load<Texture2D>("Content/menuBackground");
            start = content.Load<Texture2D>("Content/start");
            quit = content.Load<Texture2D>("Content/quit");
            custom = content.Load<Texture2D>("Content/custom");
            up = content.Load<Texture2D>("Content/arrow-up");
            down = content.Load<Texture2D>("Content/arrow-down");
            cursor = content.Load<Texture2D>("Content/cursor");
            shop = content.Load<Texture2D>("Content/shop");
            enemiesButton = content.Load<Texture2D>("Content/enemies");
            armorButton = content.Load<Texture2D>("Content/armor");
            backgroundButton = content.Load<Texture2D>("Content/background-button");
            level = content.Load<Texture2D>("Content/level");
            help = content.Load<Texture2D>("Content/help");
            dom = content.Load<Texture2D>("Content/Dommed");
            flashdam = content.Load<Texture2D>("Content/flashdam");

            backgrounds[0] = content.Load<Texture2D>("Content/stone");
            backgrounds[1] = content.Load<Texture2D>("Content/sky");
            backgrounds[2] = content.Load<Texture2D>("Content/scenic");
            backgrounds[3] = content.Load<Texture2D>("Content/forest");

            // Names are stored so the go branch can reload the chosen background by building
            // "Content/" + Name.
            backgrounds[0].Name = "stone";
            backgrounds[1].Name = "sky";
            backgrounds[2].Name = "scenic";
            backgrounds[3].Name = "forest";

            thumbs[0] = content.Load<Texture2D>("Content/stone-thumb");
            thumbs[1] = content.Load<Texture2D>("Content/sky-thumb");
            thumbs[2] = content.Load<Texture2D>("Content/scenic-thumb");
            thumbs[3] = content.Load<Texture2D>("Content/forest-thumb");

            levels[0] = "testlevel";
            levels[1] = "biglevel";
            levels[2] = "therealdeal-level";
            levels[3] = "funbox";
            leetsauce = content.Load<Texture2D>("Content/stickman");

           

            // The font is loaded only when this flag is true, and both the menu and the player
            // need it.
            if (loadAllContent)
            {
                nioce = content.Load<SpriteFont>("Content/nioce");

            }
            // Created last, once the graphics device is available; every Draw path shares this one
            // batch.
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
        }

        /// <summary>
        /// Unload your graphics content. If unloadAllContent is true, you should
        /// unload content from both ResourceManagementMode pools. Otherwise, just
        /// unload ResourceManagementMode.Manual content. Manual content will get
        /// Disposed by the GraphicsDevice during a Reset.
        /// </summary>
        /// <param name="unloadAllContent">Which type of content to unload.</param>
        protected override void UnloadContent()
        {
            UnloadGraphicsContent(true);
        }

        protected void UnloadGraphicsContent(bool unloadAllContent)
        {
            // Only the true case frees anything; it unloads every asset loaded through content,
            // not just graphics.
            if (unloadAllContent == true)
            {
                content.Unload();
            }
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Read once per frame and handed to player.Update.
            KeyboardState keyboardState = Keyboard.GetState();
            // Runs once per start click: it clears go at its end. Because it comes before the
            // !menu block, the player exists before that block first uses it.
            if (go)
            {
                menuMusic.Pause();
                
                // Absolute path; whichLevel selects the file from levels.
                obsticals = MapReader.ReadText("C:/THEREALDEAL/Levels/" + levels[whichLevel] + ".txt", content);

                weapons = MapReader.ReadWeaponDef("C:/THEREALDEAL/weapondef.txt", content);

           

                // Each inner pass creates a new Random and draws a value from 0 to 5. Only the
                // value from the last of the 7000 passes is kept for the pickup.
                int whichWep = 0;
                for (int i = 0; i < pickups.Length; i++)
                {
                    for (int j = 0; j < 7000; j++)
                    {
                        whichWep = new Random().Next(0, 6);
                    }

                    // A model asset must exist under each weapon's name. The position uses
                    // Next(max), which excludes max, with Y fixed at 0. For example, a last
                    // obstacle at (400, 0, 300) gives X from 0 to 399 and Z from 0 to 299. Next
                    // throws if a bound is negative.
                    pickups[i] = new Pickup(true, 0, content.Load<Model>("Content/" + weapons[whichWep].name), weapons[whichWep].name, new Vector3(new Random().Next((int)obsticals[obsticals.Length - 1].location.X), 0, new Random().Next((int)obsticals[obsticals.Length - 1].location.Z)));
                }
                // Reloads the chosen background by the Name set in LoadGraphicsContent.
                backgrounds[whichBackground] = content.Load<Texture2D>("Content/" + backgrounds[whichBackground].Name);

                // One pistol instance fills all four slots of every enemy below.
                Weapon gun = new Weapon(content.Load<Model>("Content/pistol-topright"), content.Load<Model>("Content/pistol-topleft"), content.Load<Model>("Content/pistol-bright"), content.Load<Model>("Content/pistol-bleft"), 5, "Pistol", 0, new Bullet(5, true, 0, 0, null, Vector3.Zero, Vector3.Zero));

                for (int i = 0; i < enemiesTotal; i++)
                {
                    // Every enemy starts at (10, 0, 10) with the same model, gun and health value.
                    enemies[i] = new AI(new Vector3(10, 0, 10), content.Load<Model>("Content/therealdeal"), gun, gun, gun, gun, 50, content.Load<Texture2D>("Content/gunfire"));
                }

                // The pickup code in Draw looks for the name "No Weapon" to find an empty slot.
                Weapon empty = new Weapon(content.Load<Model>("Content/rarm"), content.Load<Model>("Content/larm"), content.Load<Model>("Content/rarmb"), content.Load<Model>("Content/larmb"), 0, "No Weapon", 0, new Bullet(0, false, 0, 0, null, Vector3.Zero, Vector3.Zero));

                // The player is given the viewport size and font for its own screen drawing.
                player = new Player(modelPosition, content.Load<Model>("Content/therealdeal"), empty, empty, empty, empty, 50, content.Load<Texture2D>("Content/crossair"),graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height,nioce, content.Load<Texture2D>("Content/gunfire"));

                // Clearing go keeps the level from being rebuilt next frame; made switches Draw to
                // the world branch.
                go = false;
                made = true;
            }

            if (!menu)
            {

                player.Update(keyboardState, obsticals, graphics, content, enemies);


                // Collision.Update is called for the player first and then for each non-SPAWN
                // obstacle, with its position and body or visual.
                Collision.Update(player.position, player.body);

                for (int i = 0; i < obsticals.Length; i++)
                {
                    // Entries named SPAWN are skipped here, in the obstacle push-back in Draw, and
                    // in obstacle drawing.
                    if (!(obsticals[i].name.Equals("SPAWN") || obsticals[i] == null))
                        Collision.Update(obsticals[i].location, obsticals[i].visual);
                }

                // Each enemy gets the player, pickups, weapons and obstacles in the same frame the
                // player moved.
                foreach (AI enemy in enemies)
                {
                    enemy.Update(player, pickups, weapons, obsticals, content);
                }
            }

            // The XACT engine has to be updated every frame for cues to keep playing.
            audioEngine.Update();

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Menu input is read here in Draw, not in Update; each click or hover is handled at
            // draw time.
            if (menu)
            {
             
                // Brings back the music that the go branch paused.
                menuMusic.Resume();

                graphics.GraphicsDevice.Clear(Color.DarkRed);

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                // CustomButton and quitButton reuse start's texture size for their hit areas.
                Rectangle startButton = new Rectangle(50, 200, start.Width, start.Height);
                Rectangle customButton = new Rectangle(425, 50, start.Width, start.Height);
                Rectangle quitButton = new Rectangle(75, 500, start.Width, start.Height);
                Rectangle enemiesNumber = new Rectangle(525, 130, enemiesButton.Width, enemiesButton.Height);
                Rectangle upButton = new Rectangle(610, 120, up.Width, up.Height);
                Rectangle downButton = new Rectangle(610, 150, down.Width, down.Height);

                Rectangle backgroundNumber = new Rectangle(495, 230, backgroundButton.Width, backgroundButton.Height);
                Rectangle up1 = new Rectangle(610, 220, up.Width, up.Height);
                Rectangle down1 = new Rectangle(610, 250, down.Width, down.Height);

                Rectangle levelNumber = new Rectangle(545, 330, level.Width, level.Height);
                Rectangle up2 = new Rectangle(610, 320, up.Width, up.Height);
                Rectangle down2 = new Rectangle(610, 350, down.Width, down.Height);

                Rectangle background = new Rectangle(640, 200, thumbs[0].Width, thumbs[0].Height);

                Rectangle leetbutton = new Rectangle(775 ,575 , leetsauce.Width, leetsauce.Height);

                spriteBatch.Draw(menubackground, new Rectangle(0, 0, 800, 600), Color.White);

                // Count makes the hover sound play once per entry instead of every frame the
                // cursor rests on the button.
                if (startButton.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true)
                {
                    if (count < 1)
                    {
                        count++;
                        soundBank.PlayCue("wep-pickup");
                    }

                    // Sizing enemies here, before go is seen, lets the go branch fill exactly
                    // enemyCount slots.
                    if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))
                    {
                        enemiesTotal = enemyCount;
                        enemies = new AI[enemiesTotal];
                        go = true;
                        menu = false;
                    }
                }
                if (quitButton.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true)
                {
                    if (count < 1)
                    {
                        count++;
                        soundBank.PlayCue("wep-pickup");
                    }

                    // Exit ends the game loop from inside the menu draw.
                    if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))
                        Exit();
                }


                if (upButton.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true)
                {
                    // clickLatch is set by one change, so holding the button moves a value by one
                    // step only. It is cleared when the button is released. Enemy count stays
                    // between 1 and 25.
                    if (Mouse.GetState().LeftButton.ToString().Equals("Pressed") && enemyCount < 25 && clickLatch < 1)
                    {
                        clickLatch++;
                        enemyCount++;
                    }
                }
                if (downButton.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true)
                {
                    if (Mouse.GetState().LeftButton.ToString().Equals("Pressed") && enemyCount > 1 && clickLatch < 1)
                    {
                        clickLatch++;
                        enemyCount--;
                    }
                }


                // Here the latch and range checks sit in the outer condition. The effect matches
                // the enemy arrows: one step per press, with whichBackground kept from 0 to 3.
                if (up1.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true && whichBackground < 3 && clickLatch < 1)
                {
                    if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))
                    {
                        clickLatch++;
                        whichBackground++;
                    }
                }
                if (down1.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true && whichBackground > 0 && clickLatch < 1)
                {
                    if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))
                    {
                        clickLatch++;
                        whichBackground--;
                    }
                }

                // Same one-step pattern for whichLevel, kept from 0 to 3 so levels[whichLevel]
                // stays in range.
                if (up2.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true && whichLevel < 3 && clickLatch < 1)
                {
                    if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))
                    {
                        clickLatch++;
                        whichLevel++;
                    }
                }
                if (down2.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true && whichLevel > 0 && clickLatch < 1)
                {
                    if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))
                    {
                        clickLatch++;
                        whichLevel--;
                    }
                }

                // Unlike the other buttons this one does not check menu. The latch makes one press
                // start the external program only once.
                if (leetbutton.Contains(Mouse.GetState().X, Mouse.GetState().Y) && Mouse.GetState().LeftButton.ToString().Equals("Pressed") && clickLatch < 1)
                {
                    clickLatch++;

                    System.Diagnostics.Process.Start("C:\\THEREALDEAL\\LEETSauce\\LeetSauce v1.0.exe"); 
                }


                // Count resets only when the cursor is over neither start nor quit, so moving
                // between them does not replay the sound.
                if (!quitButton.Contains(Mouse.GetState().X, Mouse.GetState().Y) && menu == true && !startButton.Contains(Mouse.GetState().X, Mouse.GetState().Y))
                    count = 0;

                // Releasing the mouse re-arms the one-step latch for all the arrow buttons and the
                // stickman.
                if (Mouse.GetState().LeftButton.ToString().Equals("Released"))
                    clickLatch = 0;


                // Live readouts: the current enemy count beside the enemy arrows and the level
                // name beside the level arrows.
                spriteBatch.DrawString(nioce, enemyCount.ToString(), new Vector2(640, 140), Color.DarkRed);

                spriteBatch.DrawString(nioce, levels[whichLevel], new Vector2(640, 340), Color.DarkRed);

                spriteBatch.Draw(start, startButton, Color.DarkRed);
                spriteBatch.Draw(custom, customButton, Color.DarkRed);
                spriteBatch.Draw(quit, quitButton, Color.DarkRed);
                spriteBatch.Draw(up, upButton, Color.DarkRed);
                spriteBatch.Draw(down, downButton, Color.DarkRed);
                spriteBatch.Draw(enemiesButton, enemiesNumber, Color.DarkRed);
                spriteBatch.Draw(backgroundButton, backgroundNumber, Color.DarkRed);
                spriteBatch.Draw(leetsauce, leetbutton, Color.DarkRed);

                spriteBatch.Draw(up, up1, Color.DarkRed);
                spriteBatch.Draw(down, down1, Color.DarkRed);

                spriteBatch.Draw(up, up2, Color.DarkRed);
                spriteBatch.Draw(level, levelNumber, Color.DarkRed);
                spriteBatch.Draw(down, down2, Color.DarkRed);

                // Drawn in White so the thumbnail keeps its own colors, unlike the DarkRed-tinted
                // buttons.
                spriteBatch.Draw(thumbs[whichBackground], background, Color.White);

                

                // Drawn last so it stays on top; it is sized from the up-arrow texture.
                spriteBatch.Draw(cursor, new Rectangle(Mouse.GetState().X, Mouse.GetState().Y, up.Width, up.Height), Color.DarkRed);


                spriteBatch.End();

                // Base.Draw is called only from the menu branch.
                base.Draw(gameTime);
            }

            // Runs every frame after a level is built; the menu branch does not clear made, so
            // both branches can draw in one frame.
            if (made)
            {

                graphics.GraphicsDevice.Clear(Color.Bisque);

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                // Drawn at the texture's own size, not stretched to the window.
                spriteBatch.Draw(backgrounds[whichBackground], new Rectangle(0, 0, backgrounds[whichBackground].Width, backgrounds[whichBackground].Height), Color.White);

                Rectangle domOverlay = new Rectangle(225, 125, dom.Width, dom.Height);

                // The dom overlay shows only when the player's Y is exactly 6000.
                if (player.position.Y.Equals(6000))
                    spriteBatch.Draw(dom, domOverlay, Color.DarkRed);

                // The damage flash lasts one frame: it is drawn, then hit is cleared at once.
                if (player.hit == true)
                {
                    spriteBatch.Draw(flashdam, new Rectangle(0, 0, 800, 600), Color.White);
                    player.hit = false;

                }

                // A local 80-unit sphere around the player limits the obstacle push-back, the
                // pickup checks and obstacle and pickup drawing to nearby items.
                BoundingSphere tempSphere = new BoundingSphere(player.position, 80);

                for (int i = 0; i < obsticals.Length; i++)
                {
                    if (tempSphere.Intersects(obsticals[i].spheres[0]))
                    {
                        if (!(obsticals[i].name.Equals("SPAWN") || obsticals[i] == null))
                        {
                            // On the first touching obstacle, the player is moved back to
                            // oldPosition, shifted 0.35 against the movement on each axis, with Y
                            // forced to 0. For example, a move from (10,0,10) to (9,0,11) matches
                            // the first case and lands at (10.35,0,9.65). With no movement, the
                            // first case also matches. The break means one obstacle is resolved
                            // per frame.
                            if (player.spheres[0].Intersects(obsticals[i].spheres[0]))
                            {

                                if (player.position.X <= player.oldPosition.X && player.position.Z >= player.oldPosition.Z)
                                    player.position = new Vector3(player.oldPosition.X + 0.35f, 0, player.oldPosition.Z - .35f);
                                else if (player.position.X <= player.oldPosition.X && player.position.Z <= player.oldPosition.Z)
                                    player.position = new Vector3(player.oldPosition.X + 0.35f, 0, player.oldPosition.Z + .35f);
                                else if (player.position.Z >= player.oldPosition.Z && player.position.X >= player.oldPosition.X)
                                    player.position = new Vector3(player.oldPosition.X - 0.35f, 0, player.oldPosition.Z - .35f);
                                else if (player.position.X >= player.oldPosition.X && player.position.Z <= player.oldPosition.Z)
                                    player.position = new Vector3(player.oldPosition.X - 0.35f, 0, player.oldPosition.Z + .35f);

                                break;
                            }
                        }
                    }
                }

                // If X or Z reaches the map's far corner, the player respawns at a random spot
                // from 30 up to that bound, with the bound excluded. A bound of 400 gives 30 to
                // 399; a bound at or below 30 makes Next throw.
                if (player.position.X >= obsticals[obsticals.Length - 1].location.X || player.position.Z >= obsticals[obsticals.Length - 1].location.Z)
                {
                    player.position = new Vector3(new Random().Next(30, (int)obsticals[obsticals.Length - 1].location.X), 0, new Random().Next(30, (int)obsticals[obsticals.Length - 1].location.Z));
                }
                spriteBatch.End();
                // SpriteBatch changes the depth state, so it is restored before the 3D obstacles,
                // pickups and models are drawn.
                graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

                for (int i = 0; i < obsticals.Length; i++)
                {
                    if (tempSphere.Intersects(obsticals[i].spheres[0]))
                    {
                        if (!(obsticals[i].name.Equals("SPAWN") || obsticals[i] == null))
                            obsticals[i].draw(player.position, player.aspectRatio, player.cameraPosition);
                    }
                }

                // If any slot holds a weapon named Sword, each enemy loses 30 health for every
                // player sphere overlapping its first sphere, once per frame while they overlap.
                if (player.rarm.name.Equals("Sword") || player.rarmb.name.Equals("Sword") || player.larm.name.Equals("Sword") || player.larmb.name.Equals("Sword"))
                {
                    foreach (AI enemy in enemies)
                    {
                        foreach (BoundingSphere sphere in player.spheres)
                        {
                            if (sphere.Intersects(enemy.spheres[0]))
                            {
                                enemy.health -= 30;
                                soundBank.PlayCue("body-hit");
                            }
                        }
                    }

                }


                // Only nearby pickups are drawn; pickups are never removed, so they stay in the
                // world after being touched.
                for (int i = 0; i < pickups.Length; i++)
                {

                    if (tempSphere.Intersects(pickups[i].spheres))
                    {
                        pickups[i].draw(player.position, player.aspectRatio, player.cameraPosition);
                    }
                }



                try
                {
                    // The loop runs over a ToArray copy, so removing from projectiles inside it
                    // does not upset the loop. The empty catch swallows any exception from the
                    // whole pass.
                    foreach (Bullet projectile in player.projectiles.ToArray())
                    {
                        for (int i = 0; i < obsticals.Length; i++)
                        {
                            if (projectile.sphere.Intersects(obsticals[i].spheres[0]))
                            {
                                player.projectiles.Remove(projectile);
                            }
                        }
                    }
                }
                catch { }

                try
                {
                    foreach (Bullet projectile in player.projectiles.ToArray())
                    {
                        // A bullet deals its damage to every enemy whose first sphere it overlaps
                        // in this pass, then is removed.
                        for (int i = 0; i < enemies.Length; i++)
                        {
                            if (projectile.sphere.Intersects(enemies[i].spheres[0]))
                            {
                                enemies[i].health -= projectile.damage;
                                soundBank.PlayCue("body-hit");

                                // The extra cue plays only when the bullet's damage is above 50
                                // and it brings the enemy to 0 health or less.
                                if (projectile.damage > 50 && enemies[i].health <= 0)
                                    soundBank.PlayCue("bitchpwned");

                                player.projectiles.Remove(projectile);

                            }
                        }
                    }
                }
                catch { }
                

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                for (int i = 0; i < pickups.Length; i++)
                {
                    if (tempSphere.Intersects(pickups[i].spheres))
                    {
                        // While the player overlaps a pickup, its healthGain is added every frame.
                        // Its weapon is matched to the weapons list by name.
                        if (player.spheres[0].Intersects(pickups[i].spheres))
                        {
                            player.health += pickups[i].healthGain;

                            for (int j = 0; j < weapons.Length; j++)
                            {
                                if (weapons[j].name.Equals(pickups[i].name))
                                {
                                    // Each slot whose colour is Red and whose weapon is "No
                                    // Weapon" takes the weapon and its ammo count. If several
                                    // slots qualify, each one gets a copy in the same frame.
                                    if (player.colorOne.Equals(Color.Red) && player.rarm.name.Equals("No Weapon"))
                                    {
                                        player.ammor = weapons[j].ammo;
                                        player.rarm = weapons[j];
                                        // Sword and Knife pickups play a different cue from ranged
                                        // weapons.
                                        if (weapons[j].name.Equals("Sword") || weapons[j].name.Equals("Knife"))
                                            soundBank.PlayCue("sword-pickup");
                                        else
                                            soundBank.PlayCue("wep-pickup");
                                    }
                                    if (player.colorTwo.Equals(Color.Red) && player.larm.name.Equals("No Weapon"))
                                    {
                                        player.ammol = weapons[j].ammo;
                                        player.larm = weapons[j];
                                        if (weapons[j].name.Equals("Sword") || weapons[j].name.Equals("Knife"))
                                            soundBank.PlayCue("sword-pickup");
                                        else
                                            soundBank.PlayCue("wep-pickup");
                                    }
                                    if (player.colorThree.Equals(Color.Red) && player.rarmb.name.Equals("No Weapon"))
                                    {
                                        player.ammorb = weapons[j].ammo;
                                        player.rarmb = weapons[j];
                                        if (weapons[j].name.Equals("Sword") || weapons[j].name.Equals("Knife"))
                                            soundBank.PlayCue("sword-pickup");
                                        else
                                            soundBank.PlayCue("wep-pickup");
                                    }
                                    if (player.colorFour.Equals(Color.Red) && player.larmb.name.Equals("No Weapon"))
                                    {
                                        player.ammolb = weapons[j].ammo;
                                        player.larmb = weapons[j];
                                        if (weapons[j].name.Equals("Sword") || weapons[j].name.Equals("Knife"))
                                            soundBank.PlayCue("sword-pickup");
                                        else
                                            soundBank.PlayCue("wep-pickup");
                                    }
                                }
                            }
                        }
                    }
                }

                spriteBatch.End();

                // The player draws through the shared spriteBatch, while enemies draw in 3D with
                // the player's aspect ratio and camera.
                player.Draw(spriteBatch);

                foreach (AI enemy in enemies)
                {
                    enemy.Draw(player.position, player.aspectRatio, player.cameraPosition);
                }
            }

            // The shop overlay is drawn after the world branch, so it sits on top of the scene.
            if (buy && !menu)
            {

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                // The shop banner's rectangle uses start's texture size, not shop's.
                Rectangle shopButton = new Rectangle(225, 125, start.Width, start.Height);
                Rectangle armorShop = new Rectangle(370, 265, armorButton.Width, armorButton.Height);
                Rectangle help1 = new Rectangle(550, 580, help.Width, help.Height);

                

                spriteBatch.Draw(shop, shopButton, Color.DarkRed);

                spriteBatch.Draw(armorButton, armorShop, Color.DarkRed);
                spriteBatch.Draw(help, help1, Color.DarkRed);

                spriteBatch.End();
            }
        }
    }
}
