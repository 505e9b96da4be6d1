/*
 * Tracks the controlled character: its position, four weapon slots with ammo and cooldowns, which
 * slot the HUD marks, and the weapons it has thrown. Each frame the caller runs Update, which
 * reads the mouse and keys, ticks cooldowns, moves thrown weapons, handles moving, slot choice,
 * menu, throw, shop and jump, applies gravity and places the camera. On a mouse button it casts
 * rays from the player into enemy bounding spheres and subtracts damage. Draw renders the body and
 * arms turned by cursorAngle, then the sprite HUD. Draw sets armRotater and armRotatel and Update
 * reads them, so back-arm aim comes from the previous frame's Draw.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace _7GameDevelopmentandDesign
{
    class Player
    {
        Cue music = null;
        /// <summary>
        /// The camera always sits 100 above and 50 along +Z from the player. Move resets this
        /// offset after every step, and Update after the jump and gravity.
        /// </summary>
        public Vector3 cameraPosition = new Vector3(0, 100, 50);
        /// <summary>
        /// World position. Y is height: a jump adds 30 when Y is at most 5, and gravity removes 1
        /// per Update while Y is from 0 up to below 6000.
        /// </summary>
        public Vector3 position;
        /// <summary>
        /// Holds position as it was before the most recent Move call.
        /// </summary>
        public Vector3 oldPosition;
        public Model body;
        /// <summary>
        /// Four weapon slots, numbered 1 to 4 in the HUD. rarm and larm fire on left click toward
        /// the cursor; rarmb and larmb fire on right click along the back-arm angles.
        /// </summary>
        public Weapon rarm;
        public Weapon larm;
        public Weapon rarmb;
        public Weapon larmb;
        public int armor;
        public int speed = 5;
        public int health = 100;
        
        /// <summary>
        /// HUD text colors for slots 1 to 4. Keys 1 to 4 make exactly one Red, and G throws the Red
        /// slot's weapon; while all stay Black, G throws nothing.
        /// </summary>
        public Color colorOne = Color.Black;
        public Color colorTwo = Color.Black;
        public Color colorThree = Color.Black;
        public Color colorFour = Color.Black;

        /// <summary>
        /// Raw mouse position in pixels, read each Update and used by Draw as the cursor sprite's
        /// top-left corner.
        /// </summary>
        Vector2 cursorPosition;
        Texture2D cursor;
        /// <summary>
        /// Width over height, used for every projection here and passed to each bullet's draw.
        /// </summary>
        public float aspectRatio;
        string testRay = "Nothing Yet";
        /// <summary>
        /// Ammo per slot, in slot order 1 to 4. A ray shot needs at least 1 and spends 1; throwing
        /// a slot's weapon sets its count to 0.
        /// </summary>
        public int ammor = 0;
        public int ammol = 0;
        public int ammorb = 0;
        public int ammolb = 0;
        /// <summary>
        /// Cooldowns in Update calls. A shot sets one to the weapon's fireRate, and Update lowers
        /// it by 1 before it checks for shots. Example: fireRate 10 fired on frame N reaches 0 on
        /// frame N+10, so that slot fires at most once every 10 frames.
        /// </summary>
        int fireRater = 0;
        int fireRatel = 0;
        int fireRaterb = 0;
        int fireRatelb = 0;

        /// <summary>
        /// Screen size in pixels; the screen center (width/2, height/2) is the reference for
        /// aiming, movement and the cursor angle.
        /// </summary>
        int height, width;
        /// <summary>
        /// Set to 1 when B opens the shop and back to 0 by Enter or a right click; while it is 1, B
        /// does nothing even if the shop is closed.
        /// </summary>
        int shopLatch = 0;

        double cursorAngle;
        SpriteFont font;
        /// <summary>
        /// Scroll-wheel notches, clamped to 0..19, that spread the two back arms apart in Draw.
        /// </summary>
        int newScroll;
        /// <summary>
        /// One sphere per body mesh, with that mesh's radius, all re-centered on position each
        /// Update.
        /// </summary>
        public BoundingSphere[] spheres;
        /// <summary>
        /// Health of the last enemy hit. It is read right after the hit to decide whether the kill
        /// cue plays.
        /// </summary>
        int enemyHealth = 100;
        public bool hit = false;

        /// <summary>
        /// Set in Draw; only the right-arm pass reads these two fields, while the other passes
        /// build the same matrices again.
        /// </summary>
        Matrix proj;

        Vector3 v;
        Matrix view;
        /// <summary>
        /// Set by any ray shot in Update; the next Draw shows the muzzle sprite once and clears it.
        /// </summary>
        bool flashFire = false;
        Texture2D shoot;

        /// <summary>
        /// Shown in the HUD; Escape sets Score back to 0.
        /// </summary>
        public int Score=0;
        public int Death=0;


        /// <summary>
        /// Thrown weapons. Update moves and draws each one, and Draw updates and draws them again.
        /// </summary>
        public List<Bullet> projectiles;

        /// <summary>
        /// Back-arm angles in radians, written in Draw and read in Update for right-click rays and
        /// back-arm throws.
        /// </summary>
        float armRotater;
        float armRotatel;
        /// <summary>
        /// Loaded on each right click; only the two bottom cases are used here.
        /// </summary>
        Model bulletCase_bleft;
        Model bulletCase_bright;
        Model bulletCase_topleft;
        Model bulletCase_topright;





        /// <summary>
        /// Stores the spawn, the body model, the four slot weapons and the HUD assets, then builds
        /// one bounding sphere per body mesh at the spawn point and plays the spawn cue. Note that
        /// the screen width comes before the height.
        /// </summary>
        public Player(Vector3 spawn,
                        Model b,
                        Weapon r, Weapon l,Weapon rb, Weapon lb,
                        int a,
                        Texture2D c,
                        int w, int h, 
                        SpriteFont f,
                        Texture2D s)
        {
            position = spawn;
            body = b;
            rarm = r;
            larm = l;
            rarmb = rb;
            larmb = lb;
            armor = a;
            cursor = c;
            height = h;
            width = w;
            // The float cast keeps the fraction: 800 by 600 gives 1.333 rather than the integer 1.
            aspectRatio = (float)width / height;
            font = f;
            // The sphere count is fixed here by the mesh count; Update only moves their centers.
            spheres = new BoundingSphere[body.Meshes.Count];
            int counter = 0;
            foreach (ModelMesh mesh in body.Meshes)
            {
                spheres[counter] = new BoundingSphere(position,mesh.BoundingSphere.Radius);
                counter++;
            }
            shoot = s;
            projectiles = new List<Bullet>();
            Game1.soundBank.PlayCue("first-spawn");
        }





        /// <summary>
        /// One game frame of input and combat. Every key held this frame is handled in array order,
        /// so two opposed keys such as W and S both apply. Mouse buttons are checked every frame
        /// they are held, and cooldowns set how often a held button fires.
        /// </summary>
        public void Update(KeyboardState keyboard, Obstical[] obsticals, GraphicsDeviceManager graphics, ContentManager content,AI[] enemies)
        {
            cursorPosition = new Vector2(Mouse.GetState().X, Mouse.GetState().Y);
            // cursorAngle is the mouse's angle from screen center, taken from the vertical offset
            // only: -asin(dy / distance). Example: a mouse 100 px straight above center gives
            // dy=-100, distance=100, so cursorAngle = pi/2. Asin only covers -pi/2..pi/2, so left
            // and right of center give the same cursorAngle. Draw tells them apart with the
            // X > width/2 test. With the mouse exactly at center the quotient is 0/0, and
            // cursorAngle is taken as 0 instead of NaN.
            cursorAngle = -1 * Math.Asin((Mouse.GetState().Y - (height / 2)) / Math.Sqrt(Math.Pow((Mouse.GetState().X - (width / 2)), 2) + Math.Pow((Mouse.GetState().Y - (height / 2)), 2)));
            if (double.IsNaN(cursorAngle)) cursorAngle = 0;
            // Every key held this frame, not only keys newly pressed, so held keys repeat their
            // action each frame.
            Keys[] keystroke = keyboard.GetPressedKeys();


            // Counts each slot's cooldown down toward 0 and stops there.
            if (fireRater != 0) fireRater--;
            if (fireRatel != 0) fireRatel--;
            if (fireRaterb != 0) fireRaterb--;
            if (fireRatelb != 0) fireRatelb--;

            // Moves each thrown weapon in X and Z by speed times direction and pins Y to 0.
            // Example: speed 1.8 with direction (0.6, 0, 0.8) moves it 1.08 along X and 1.44 along
            // Z each frame.
            foreach (Bullet bal in projectiles)
            {
                bal.position = new Vector3(bal.position.X + (bal.speed * bal.direction.X), 0, bal.position.Z + (bal.speed * bal.direction.Z));
                bal.draw(position,aspectRatio,cameraPosition);
            }

            
            
            //Movement controls updating
            for (int i = 0; i < keystroke.Length; i++)
            {
                if (keystroke[i].Equals(Keys.W))
                {
                    Move(0);
                }
                if (keystroke[i].Equals(Keys.S))
                {
                    Move(1);
                }
                // Keys 1 to 4 select a slot by coloring it Red and the rest Black. If several are
                // held, the last one in the array wins.
                if (keystroke[i].Equals(Keys.D1))
                {
                    colorOne = Color.Red;
                    colorTwo = Color.Black;
                    colorThree = Color.Black;
                    colorFour = Color.Black;
                }
                if (keystroke[i].Equals(Keys.D2))
                {
                    colorTwo = Color.Red;
                    colorOne = Color.Black;
                    colorThree = Color.Black;
                    colorFour = Color.Black;
                }

                if (keystroke[i].Equals(Keys.D3))
                {
                    colorThree = Color.Red;
                    colorTwo = Color.Black;
                    colorOne = Color.Black;
                    colorFour = Color.Black;
                }
                if (keystroke[i].Equals(Keys.D4))
                {
                    colorFour = Color.Red;
                    colorTwo = Color.Black;
                    colorThree = Color.Black;
                    colorOne = Color.Black;
                }
                // Sends the game back to the menu through Game1's flags and clears the score.
                if (keystroke[i].Equals(Keys.Escape))
                {
                    Game1.menu = true;
                    Game1.go = false;
                    Game1.made = false;
                    Game1.buy = false;
                    Score = 0;
                   
                }
                // Throws the selected slot's weapon as a projectile built from the model named by
                // the weapon, then fills the slot with a placeholder whose bullet is not a ray and
                // does 0 damage. That placeholder can never fire a ray shot.
                if (keystroke[i].Equals(Keys.G))
                {
                    Weapon dud = new Weapon(
                    content.Load<Model>("Content/rarm"),
                    content.Load<Model>("Content/larm"),
                    content.Load<Model>("Content/rarmb"),
                    content.Load<Model>("Content/larmb"),
                    0,  //damage
                    "No Weapon",  //name
                    0,  //fireRate
                    new Bullet(0, false, 0, 0, null, Vector3.Zero, Vector3.Zero));
                    // Screen offset of the cursor from center, mapped onto X and Z, is the throw
                    // direction for slots 1 and 2. With the cursor exactly at center this is a
                    // zero vector, left unnormalized, so the weapon drops where the player stands.
                    Vector3 directionc = new Vector3(Mouse.GetState().X - width / 2f, 0, Mouse.GetState().Y - height / 2f);
                    if (directionc != Vector3.Zero) directionc.Normalize();
                    // The name check skips a slot that already holds the placeholder, so an empty
                    // slot is not thrown again.
                    if (colorOne.Equals(Color.Red)) if (!rarm.name.Equals("No Weapon"))
                    {
                        projectiles.Add(new Bullet(80, false, 0, 1.8f, content.Load<Model>("Content/" + rarm.name),
                        directionc, //dir
                        position));  //star
                        rarm = dud;
                        ammor = 0;
                    }
                    if (colorTwo.Equals(Color.Red)) if (!larm.name.Equals("No Weapon"))
                    {
                        projectiles.Add(new Bullet(80, false, 0, 1.8f, content.Load<Model>("Content/" + larm.name),
                        directionc, //dir
                        position));  //star
                        larm = dud;
                        ammol = 0;
                    }
                    if (colorThree.Equals(Color.Red)) if (!rarmb.name.Equals("No Weapon"))
                    {
                        // Back-arm throws use the same direction as the right-click ray for that
                        // arm. Example: armRotater 0 gives (0, 1, 1) normalized and negated, about
                        // (0, -0.71, -0.71). Since projectile motion ignores Y, it travels along
                        // -Z.
                        float datax1 = (float)Math.Sin(armRotater),
                        dataz1 = (float)Math.Cos(armRotater);
                        directionc = new Vector3(datax1, 1, dataz1);
                        directionc.Normalize();
                        projectiles.Add(new Bullet(80, false, 0, 1.8f, content.Load<Model>("Content/" + rarmb.name),
                        -1*directionc, //dir
                        position));  //star
                        rarmb = dud;
                        ammorb = 0;
                    }
                    if (colorFour.Equals(Color.Red)) if (!larmb.name.Equals("No Weapon"))
                    {
                        float data1 = (float)Math.Sin(armRotatel),
                        dataz = (float)Math.Cos(armRotatel);
                        directionc = new Vector3(data1, 1, dataz);
                        directionc.Normalize();
                        projectiles.Add(new Bullet(80, false, 0, 1.8f, content.Load<Model>("Content/" + larmb.name),
                        -1*directionc, //dir
                        position));  //star
                        larmb = dud;
                        ammolb = 0;
                    }
                }
                // Enter closes an open shop and clears the latch so B can open it again.
                if (keystroke[i].Equals(Keys.Enter) && Game1.buy)
                {
                    shopLatch = 0;
                    Game1.buy = false;
                }
                // B opens the shop only if it is closed and the latch is 0.
                if (keystroke[i].Equals(Keys.B) && !Game1.buy&&shopLatch<1)
                {
                    shopLatch++;
                    Game1.buy = true;
                }
                
                
                
                // A jump adds 30 to Y when Y is at most 5. Example: from 0 it rises to 30, then
                // gravity brings it back. Holding Space cannot stack jumps, because after the
                // first one Y is above 5.
                if (keystroke[i].Equals(Keys.Space) && position.Y <= 5)
                {
                    position.Y += 30;
                }
            }
            // Gravity moves Y down 1 per frame. Because the test includes 0, Y settles at -1: 30
            // falls through 29…0 to -1, then stops.
            if (position.Y >= 0 && position.Y < 6000)
            {
                position.Y -= 1;
            }
            cameraPosition = new Vector3(position.X, position.Y + 100, position.Z + 50);

            // The wheel value changes by 120 per notch and is negated, so scrolling toward
            // negative values spreads the arms. Example: -360 gives 3, while positive values clamp
            // to 0 and anything past 19 notches clamps to 19.
            newScroll = -1 * (Mouse.GetState().ScrollWheelValue / 120);
            if (newScroll < 0)
            {
                newScroll = 0;
            }
            if (newScroll > 19)
            {
                newScroll = 19;
            }
            // Keeps the body spheres on the player for anything that tests hits against them.
            for (int c = 0; c < spheres.Length; c++)
            {
                spheres[c].Center = position;
            }
            // Right click closes the shop, clears the latch, then fires the back-arm slots along
            // rays built from the angles the last Draw stored.
            if (Mouse.GetState().RightButton.ToString().Equals("Pressed")) //Right Click
            {
                Game1.buy = false;
                shopLatch = 0;
                Ray iRay = new Ray();
                Ray iRays = new Ray();
                bulletCase_bleft = content.Load<Model>("Content/bulletCase-bleft");//Loading the models again to make the characters know where each arm is located
                bulletCase_bright = content.Load<Model>("Content/bulletCase-bright");

                Matrix[] transformrb = new Matrix[bulletCase_bright.Bones.Count];
                bulletCase_bright.CopyAbsoluteBoneTransformsTo(transformrb);
                // armRotater and armRotatel are already in radians, as Draw and the throw use them.
                // Both back-arm rays start at the player's position with Y=1 before normalizing
                // and negation, so they angle downward.
                float datax1 = (float)Math.Sin(armRotater), dataz1 = (float)Math.Cos(armRotater);
                Vector3 shootersb = new Vector3(datax1, 1, dataz1);
                shootersb.Normalize();
                float datax2 = (float)Math.Sin(armRotatel), dataz2 = (float)Math.Cos(armRotatel);
                Vector3 shootersl = new Vector3(datax2, 1, dataz2);
                shootersl.Normalize();
                // Both rays start at the player's position.
                iRay = new Ray(position,
                      -1 * shootersb);
                iRays = new Ray(position,
                      -1 * shootersl);

                #region Target Bounding Spheres and Ray Detection
                // This local hides the public hit field. The two slot blocks below share it, and
                // each clears it before its own search.
                bool hit = false;
                // A slot fires only if its bullet exists and is a ray, it has ammo, and its
                // cooldown is 0. The shot's cue is picked by the weapon's name.
                if (rarmb.bullet != null && rarmb.bullet.isRay && ammorb > 0 && fireRaterb == 0)
                {
                    fireRaterb = rarmb.fireRate;
                    flashFire = true;
                    ammorb--;
                    if (rarmb.name.Equals("Shotgun")) { Game1.soundBank.PlayCue("shotty"); }
                    if (rarmb.name.Equals("M4") || rarmb.name.Equals("Pistol")) { Game1.soundBank.PlayCue("pistol"); }
                    if (rarmb.name.Equals("Railgun")) Game1.soundBank.PlayCue("rail-shot");
                    // Searches enemies in array order. The inner loop stops at the first sphere
                    // either ray crosses. Intersects gives null on a miss, and null compares false
                    // with > 0. Only the first enemy found takes damage, so one shot hurts at most
                    // one enemy, chosen by array order, not by distance.
                    for (int c = 0; c < enemies.Length; c++)
                    {
                        for (int x = 0; x < enemies[c].spheres.Length; x++)
                        {
                            if (iRay.Intersects(enemies[c].spheres[x]) > 0)
                            {
                                hit = true;
                                break;
                            }
                            if (iRays.Intersects(enemies[c].spheres[x]) > 0)
                            {
                                hit = true;
                                break;
                            }
                        }
                        if (hit)
                        {

                            Game1.soundBank.PlayCue("enemy");
                            
                            // The damage dealt is the firing slot's own bullet damage; the kill
                            // cue plays when more than 50 of it brings this enemy to 0 or below.
                            enemies[c].health -= rarmb.bullet.damage;
                            enemyHealth = enemies[c].health;
                            if (rarmb.bullet.damage > 50 && enemyHealth <= 0) Game1.soundBank.PlayCue("bitchpwned");
                            break;
                        }

                    }
                }
                // Both back slots can fire on the same click. Each casts both back-arm rays, so
                // either arm's shot may land along either arm's line.
                if (larmb.bullet != null && larmb.bullet.isRay && ammolb > 0 && fireRatelb == 0)
                {
                    hit = false;
                    fireRatelb = larmb.fireRate;
                    ammolb--;
                    flashFire = true;
                    transformrb = new Matrix[bulletCase_bleft.Bones.Count];
                    bulletCase_bleft.CopyAbsoluteBoneTransformsTo(transformrb);
                    if (larmb.name.Equals("Shotgun")) { Game1.soundBank.PlayCue("shotty"); }
                    if (larmb.name.Equals("M4") || larmb.name.Equals("Pistol")) { Game1.soundBank.PlayCue("pistol"); }
                    if (larmb.name.Equals("Railgun")) Game1.soundBank.PlayCue("rail-shot");
                    for (int c = 0; c < enemies.Length; c++)
                    {
                        for (int x = 0; x < enemies[c].spheres.Length; x++)
                        {
                            if (iRay.Intersects(enemies[c].spheres[x]) > 0)
                            {
                                hit = true;
                                break;
                            }
                            if (iRays.Intersects(enemies[c].spheres[x]) > 0)
                            {
                                hit = true;
                                break;
                            }
                        }
                        if (hit)
                        {

                            Game1.soundBank.PlayCue("enemy");
                            
                            enemies[c].health -= larmb.bullet.damage;
                            enemyHealth = enemies[c].health;
                            if (larmb.bullet.damage > 50 && enemyHealth <= 0) Game1.soundBank.PlayCue("bitchpwned");
                            break;
                        }

                    }

                }
                #endregion
            }
            // Left click fires the front slots along one ray toward the cursor. Both rays here are
            // identical, so the second test in the search repeats the first.
            if (Mouse.GetState().LeftButton.ToString().Equals("Pressed"))// Left Click
            {
                Ray iRay = new Ray();
                Ray iRays = new Ray();
                // The screen offset maps onto X and Z, and the Y of 1 keeps the vector nonzero at
                // exact center, where the shot points straight up. Example: a cursor 300 px right
                // of center gives about (1, 0.003, 0).
                Vector3 shooter = new Vector3(Mouse.GetState().X - width / 2f, 1, Mouse.GetState().Y - height / 2f);
                shooter.Normalize();
                iRay = new Ray(position,
                    shooter);
                iRays = new Ray(position,
                      shooter);
                #region Target Bounding Spheres and Ray Detection
                bool hit = false;
                if (rarm.bullet != null && rarm.bullet.isRay && ammor > 0 && fireRater == 0)
                {
                    fireRater = rarm.fireRate;
                    flashFire = true;
                    ammor--;
                    if (rarm.name.Equals("Shotgun")) Game1.soundBank.PlayCue("shotty");
                    if (rarm.name.Equals("M4") || rarm.name.Equals("Pistol")) Game1.soundBank.PlayCue("pistol");
                    if (rarm.name.Equals("Railgun")) Game1.soundBank.PlayCue("rail-shot");
                    for (int c = 0; c < enemies.Length; c++)
                    {
                        for (int x = 0; x < enemies[c].spheres.Length; x++)
                        {
                            if (iRay.Intersects(enemies[c].spheres[x]) > 0)
                            {
                                hit = true;
                                break;
                            }
                            if (iRays.Intersects(enemies[c].spheres[x]) > 0)
                            {
                                hit = true;
                                break;
                            }
                        }
                        if (hit)
                        {

                            Game1.soundBank.PlayCue("enemy");
                            
                            enemies[c].health -= rarm.bullet.damage;
                            enemyHealth = enemies[c].health;
                            if (rarm.bullet.damage > 50 && enemyHealth <= 0) Game1.soundBank.PlayCue("bitchpwned");
                            break;
                        }

                    }

                }
                // The hit flag is cleared so the left slot's search does not inherit the right
                // slot's result.
                if (larm.bullet != null && larm.bullet.isRay && ammol > 0 && fireRatel == 0)
                {
                    hit = false;
                    fireRatel = larm.fireRate;
                    ammol--;
                    flashFire = true;
                    if (larm.name.Equals("Shotgun")) Game1.soundBank.PlayCue("shotty");
                    if (larm.name.Equals("M4") || larm.name.Equals("Pistol")) Game1.soundBank.PlayCue("pistol");
                    if (larm.name.Equals("Railgun")) Game1.soundBank.PlayCue("rail-shot");
                    for (int c = 0; c < enemies.Length; c++)
                    {
                        for (int x = 0; x < enemies[c].spheres.Length; x++)
                        {
                            if (iRay.Intersects(enemies[c].spheres[x]) > 0)
                            {
                                hit = true;
                                break;
                            }
                            if (iRays.Intersects(enemies[c].spheres[x]) > 0)
                            {
                                hit = true;
                                break;
                            }
                        }
                        if (hit)
                        {

                            Game1.soundBank.PlayCue("enemy");
                            
                            enemies[c].health -= larm.bullet.damage;
                            enemyHealth = enemies[c].health;
                            if (larm.bullet.damage > 50 && enemyHealth <= 0) Game1.soundBank.PlayCue("bitchpwned");
                            break;
                        }

                    }

                }
                #endregion
            }
        }








        /// <summary>
        /// Moves the player by the cursor's pixel offset from screen center divided by 150, then
        /// re-centers the camera. Example: a mouse 300 px right and 150 px below center moves W by
        /// +2 in X and +1 in Z; S moves -2 and -1. Step length grows with the cursor's distance
        /// from center.
        /// </summary>
        public void Move(int i)
        {
            // Saved before any branch, so it changes even when i is none of 0, 1 or 2.
            oldPosition = position;
            if (i == 0)
                position = new Vector3(((Mouse.GetState().X - width / 2) / 150f) + position.X, position.Y, ((Mouse.GetState().Y - height / 2) / 150f) + position.Z);
            if (i == 1)
                position = new Vector3((-1f * (Mouse.GetState().X - width / 2)) / 150f + position.X, position.Y, (-1f * (Mouse.GetState().Y - height / 2)) / 150f + position.Z);
            // Mode 2 replaces i with the negated mouse Y when the cursor is above center, else
            // with the negated X, and uses integer division so fractions are dropped. Example:
            // height 600 and mouse Y 100 give i = -100, and (-100 - 300) / 150 = -2.
            if (i == 2)
            {
                if (Mouse.GetState().Y < height / 2)
                    i = -1 * Mouse.GetState().Y;
                else
                {
                    i = -1 * Mouse.GetState().X;
                }
                position = new Vector3(((i - (height / 2)) / 150) + position.X, position.Y, ((Mouse.GetState().X - width / 2) / 150) + position.Z);
            }
            cameraPosition = new Vector3(position.X, position.Y + 100, position.Z + 50);
        }













        /// <summary>
        /// Renders thrown weapons, the body and the four arm models, then the HUD sprites. It also
        /// stores armRotater and armRotatel for the next Update's back-arm aim and throws, so
        /// Update's right-click shots and throws use the angles from the last Draw.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Each thrown weapon's own Update runs here, in addition to the movement Update gives
            // it.
            foreach (Bullet bals in projectiles)
            {
                bals.Update();
                bals.draw(position, aspectRatio, cameraPosition);
            }
            Matrix[] transforms = new Matrix[body.Bones.Count];
            body.CopyAbsoluteBoneTransformsTo(transforms);

            // newerangle and firstQuad pick the mirrored or plain turn. The turn is firstQuad * (2
            // * newerangle - cursorAngle) plus a fixed offset, in radians.
            float newerangle = 0f;
            int firstQuad = 1;
            proj =
                Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
            // The camera looks from cameraPosition at the player, with +Y as up.
            view = Matrix.CreateLookAt(cameraPosition, position, Vector3.Up);
            foreach (ModelMesh mesh in body.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    // Mirrors the body for cursors right of center, since cursorAngle alone cannot
                    // tell left from right.
                    if (Mouse.GetState().X > width / 2)
                    {
                        newerangle = 89.8f;
                        firstQuad = -1;
                    }
                    else
                    {
                        newerangle = 0f;
                        firstQuad = 1;
                    }
                    // Bone transform, then the turn about Y, then the move to the player's
                    // position. This order turns the mesh about its own origin before placing it.
                    effect.World = transforms[mesh.ParentBone.Index]
                               * Matrix.CreateRotationY(firstQuad * (newerangle - (float)cursorAngle + newerangle) +
                                     90.2f)
                               * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, position,
                                             Vector3.Up);
                    effect.Projection =
                        Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                }
                mesh.Draw();
            }
            // Each slot weapon carries its own arm model, so a slot's look changes with its
            // weapon, and the placeholder uses the default arm models.
            transforms = new Matrix[rarm.rarm.Bones.Count];
            rarm.rarm.CopyAbsoluteBoneTransformsTo(transforms);


            foreach (ModelMesh mesh in rarm.rarm.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    if (Mouse.GetState().X > width / 2)
                    {
                        newerangle = 89.8f;
                        firstQuad = -1;
                    }
                    else
                    {
                        newerangle = 0f;
                        firstQuad = 1;
                    }
                    // The front arms use +90 rather than the body's +90.2, so they sit at a
                    // slightly different turn.
                    effect.World = transforms[mesh.ParentBone.Index]
                                    * Matrix.CreateRotationY(firstQuad * (newerangle - (float)cursorAngle + newerangle) +
                                     90f)
                                     * Matrix.CreateTranslation(position);
                    effect.View = view;
                    effect.Projection = proj;
                    }
                mesh.Draw();
            }
            transforms = new Matrix[larm.larm.Bones.Count];
            larm.larm.CopyAbsoluteBoneTransformsTo(transforms);
            foreach (ModelMesh mesh in larm.larm.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    if (Mouse.GetState().X > width / 2)
                    {
                        newerangle = 89.8f;
                        firstQuad = -1;
                    }
                    else
                    {
                        newerangle = 0f;
                        firstQuad = 1;
                    }
                    effect.World = transforms[mesh.ParentBone.Index]
                               * Matrix.CreateRotationY(firstQuad * (newerangle - (float)cursorAngle + newerangle) +
                                    90f)
                               * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, position,
                                             Vector3.Up);
                    effect.Projection =
                        Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                    }
                mesh.Draw();
            }













            transforms = new Matrix[rarmb.rarmb.Bones.Count];
            rarmb.rarmb.CopyAbsoluteBoneTransformsTo(transforms);


            foreach (ModelMesh mesh in rarmb.rarmb.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    if (Mouse.GetState().X > width / 2)
                    {
                        newerangle = 89.8f;
                        firstQuad = -1;
                    }
                    else
                    {
                        newerangle = 0f;
                        firstQuad = 1;
                    }
                    // The scroll value is subtracted for the right back arm and added for the
                    // left. Example: base angle A with newScroll 3 gives A-3 and A+3. This spreads
                    // the arms by one radian per notch, and Update aims the right-click rays along
                    // these same angles.
                    armRotater = firstQuad * (newerangle - (float)cursorAngle + newerangle) + 90f - newScroll;
                    effect.World = transforms[mesh.ParentBone.Index]
                                    * Matrix.CreateRotationY(armRotater)
                                     * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, position,
                                             Vector3.Up);
                    effect.Projection =
                        Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                    }
                mesh.Draw();
            }
            transforms = new Matrix[larmb.larmb.Bones.Count];
            larmb.larmb.CopyAbsoluteBoneTransformsTo(transforms);
            foreach (ModelMesh mesh in larmb.larmb.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    if (Mouse.GetState().X > width / 2)
                    {
                        newerangle = 89.8f;
                        firstQuad = -1;
                    }
                    else
                    {
                        newerangle = 0f;
                        firstQuad = 1;
                    }
                    armRotatel = firstQuad * (newerangle - (float)cursorAngle + newerangle) + 90f + newScroll;
                    effect.World = transforms[mesh.ParentBone.Index]
                                    * Matrix.CreateRotationY(armRotatel)
                                     * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, position,
                                             Vector3.Up);
                    effect.Projection =
                        Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                    }
                mesh.Draw();
            }













            // The sprites turn the depth test off; Game1.Draw turns it back on where its 3D drawing
            // begins, so the 3D models on the next frame are not drawn with the sprite render states.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            // The cursor texture's top-left corner sits on the mouse point.
            spriteBatch.Draw(cursor, cursorPosition, Color.White);
            if (flashFire)
            {
                // The muzzle sprite uses its own newerangle and firstQuad pair, unlike the 3D
                // passes.
                if (Mouse.GetState().X > width / 2)
                {
                    newerangle = 90f;
                    firstQuad = 1;
                }
                else
                {
                    newerangle = 44.8f;
                    firstQuad = -1;
                }
                // The muzzle sprite is anchored at screen center, where the player sits under the
                // fixed camera, and turned by the same cursorAngle-based turn as the arms.
                spriteBatch.Draw(shoot, new Rectangle(width / 2, height / 2, 120, 48), null, Color.White,
                               firstQuad * (newerangle - (float)cursorAngle + newerangle + 90.2f), new Vector2(5, 5), SpriteEffects.None, 0);
                // Cleared so the flash shows in one Draw per shot; a held trigger shows it again
                // only when the cooldown lets the slot fire.
                flashFire = false;
            }
            
            // Slot lines sit 80, 60, 40 and 20 px above the bottom, each with its ammo count, and
            // the selected slot shows in Red. Health, score and deaths sit above them, at 140, 120
            // and 100 px.
            spriteBatch.DrawString(font, "1) " + rarm.name + "  " + ammor, new Vector2(0, height - 80), colorOne);
            spriteBatch.DrawString(font, "2) " + larm.name + "  " + ammol, new Vector2(0, height - 60), colorTwo);
            spriteBatch.DrawString(font, "3) " + rarmb.name + "  " + ammorb, new Vector2(0, height - 40), colorThree);
            spriteBatch.DrawString(font, "4) " + larmb.name + "  " + ammolb, new Vector2(0, height - 20), colorFour);
            spriteBatch.DrawString(font,"Health "+health.ToString(), new Vector2(0, height - 140), Color.Red);
            spriteBatch.DrawString(font, "Score " + Score.ToString(), new Vector2(0, height - 120), Color.Blue);
            spriteBatch.DrawString(font, "Death " + Death.ToString(), new Vector2(0, height - 100), Color.Green);
            spriteBatch.End();
        }
    }
}
