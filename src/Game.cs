using System;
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
    public class Game : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Menu screen that runs before the match; its static done flag tells the caller to start
        /// play.
        /// </summary>
        GraphicsDeviceManager graphics;
        ContentManager content;
        SpriteBatch spriteBatch;
        Texture2D background;
        Texture2D start;
        Texture2D quit;
        Texture2D custom;
        Texture2D up;
        Texture2D down;
        Texture2D cursor;
        Texture2D shop;
        /// <summary>
        /// This flag is static, so once start is pressed it stays set for every Game instance in
        /// the process.
        /// </summary>
        public static bool done = false;

        //Audio Objects
        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;


        String levelname;
        String gamebackground;

        int enemies;


        public Game()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);

            // The audio engine and banks are created in the constructor, before Initialize plays
            // the menu music.
            audioEngine = new AudioEngine(@"Content\sounds.xgs");
            waveBank = new WaveBank(audioEngine, @"Content\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, @"Content\Sound Bank.xsb");

            levelname = "biglevel";
            gamebackground = "background";
            enemies = 10;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            soundBank.PlayCue("technobeat");
            Window.Title = "THEREALDEAL";
            base.Initialize();
        }

        /// <summary>
        /// LoadGraphicsContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            LoadGraphicsContent(true);
        }

        protected void LoadGraphicsContent(bool loadAllContent)
        {
            // Textures are only loaded when all content is requested. The SpriteBatch is rebuilt
            // every time, because it depends on the graphics device.
            if (loadAllContent)
            {
                // Load textures for the menu.
                background = content.Load<Texture2D>("Content/menuBackground");
                start = content.Load<Texture2D>("Content/start");
                quit = content.Load<Texture2D>("Content/quit");
                custom = content.Load<Texture2D>("Content/custom");
                up = content.Load<Texture2D>("Content/arrow-up");
                down = content.Load<Texture2D>("Content/arrow-down");
                cursor = content.Load<Texture2D>("Content/cursor");
                shop = content.Load<Texture2D>("Content/shop");
            }
           
            //create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
        }

        /// <summary>
        /// UnloadGraphicsContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            UnloadGraphicsContent(true);
        }

        protected void UnloadGraphicsContent(bool unloadAllContent)
        {
            if (unloadAllContent)
            {
                content.Unload();
            }
        }

        /// <summary>
        /// Returns whether the game should start playing.
        /// </summary>
        public bool isDone()
        {
            return done;
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Check to see if the game should start playing (if the start
            // button was pressed).
            if (done)
            {
                // When done is set, the run is ended on Game1's instance, not on this menu.
                Game1.game1.EndRun();
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {

            graphics.GraphicsDevice.Clear(Color.DarkRed);

            //draws a sprite (any image with a transparent background)
            //the rectangle gives us helpful information like location, the width, and the height.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

            //Rectangle that represents the size of the background.
            Rectangle SCREEN_RECTANGLE = new Rectangle(0, 0, 800, 600);

            // All three button rectangles use the start texture's size, so the clickable area of
            // each matches that image.
            Rectangle startRec = new Rectangle(50, 200, start.Width, start.Height);
            Rectangle customRec = new Rectangle(170, 300, start.Width, start.Height);
            Rectangle quitRec = new Rectangle(75, 500, start.Width, start.Height);

            // Draws background.
            spriteBatch.Draw(background, SCREEN_RECTANGLE, Color.White);


            // Clicks are read inside Draw, so input is only handled on frames that get drawn.
            // Holding the button down triggers again on every frame.
            if (startRec.Contains(Mouse.GetState().X, Mouse.GetState().Y))
            {
                // Comparing the ButtonState name to "Pressed" works the same as comparing it to
                // ButtonState.Pressed.
                if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))
                    done = true;
            }
            if (quitRec.Contains(Mouse.GetState().X, Mouse.GetState().Y))
            {
                if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))
                    Exit();
            }

            // Draws start button.
            spriteBatch.Draw(start, startRec, Color.DarkRed);


            spriteBatch.Draw(custom, customRec, Color.DarkRed);


            //Draws quit button.
            spriteBatch.Draw(quit, quitRec, Color.DarkRed);


            // The cursor is drawn last, so it sits on top of the buttons. Its size comes from the
            // up-arrow texture, not from its own.
            spriteBatch.Draw(cursor,
                new
                Rectangle(Mouse.GetState().X, Mouse.GetState().Y, up.Width, up.Height),
                Color.DarkRed
                );

            spriteBatch.End();

            base.Draw(gameTime);
        }


    }
}
