/*
 * Runs one computer-controlled opponent. Each Update call turns it toward the player and shoots
 * with ray weapons while the player is within 75 units. It also swaps pistol arms for weapons from
 * touched pickups and steers toward a nearby pickup or a random heading. It respawns itself or the
 * player when health runs out or it leaves the arena. The last obstacle's location acts as the
 * arena's far corner for every random position and bound. Draw reuses the rotation and position
 * that Update leaves behind, so the model shows the state from the latest Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace _7GameDevelopmentandDesign
{
    /// <summary>
    /// Holds movement and combat state together. All four Weapon fields are drawn and swapped, but
    /// only rarm decides shooting, cooldown and sword contact.
    /// </summary>
    internal class AI
    {
        //Variables
        public int speed = 1;
        /// <summary>
        /// Zero or below triggers a respawn in Update, which restores it to 100 and gives the
        /// player a point.
        /// </summary>
        public int health = 100;

        public Vector3 position;
        public Vector3 oldPosition;
        /// <summary>
        /// Used as a direction, not a point: Update drops its Y, normalizes it and moves one unit
        /// along it per call, so (10,0,10) steps about (0.707,0,0.707).
        /// </summary>
        public Vector3 destination = new Vector3(10, 0, 10);

        public Model body;
        public Weapon rarm;
        public Weapon larm;
        public Weapon rarmb;
        public Weapon larmb;
        public int armor;

        /// <summary>
        /// Counts Update calls since the last heading change; a new random heading is picked once
        /// it reaches 150.
        /// </summary>
        public int movingTime = 0;
        private int count = 0;
        /// <summary>
        /// Counts this AI's calls while the player waits at the death height; each AI keeps its own
        /// count.
        /// </summary>
        private int spawntime = 0;
        /// <summary>
        /// Shot cooldown in Update calls; zero lets the next shot fire, and it only counts down
        /// while the player is in range.
        /// </summary>
        private int fireRate = 0;
        private bool flashFire;

        /// <summary>
        /// One per body mesh, radius 5, all centered on position; Update tests only the first one
        /// for contact.
        /// </summary>
        public BoundingSphere[] spheres; //body spheres
        private Texture2D shoot;

        /// <summary>
        /// Range of 75 for shooting and for spotting pickups, re-centered after each move.
        /// </summary>
        private BoundingSphere AISphere;
        /// <summary>
        /// Radius 8, tested against each obstacle's first sphere to detect walls.
        /// </summary>
        private BoundingSphere wallSphere;
        private Vector3 ActualDestination;

        /// <summary>
        /// Yaw in radians, recomputed each Update and passed to CreateRotationY in Draw.
        /// </summary>
        private float rotation = 1;

        private Random randomTwo = new Random();
        private Random random = new Random();


        public AI(Vector3 spawn, Model b, Weapon r, Weapon l, Weapon rb, Weapon lb, int a, Texture2D s)
        {
            position = spawn;
            body = b;
            rarm = r;
            larm = l;
            rarmb = rb;
            larmb = lb;
            armor = a;

            // Sized to body.Meshes so the loop below fills exactly one sphere per mesh.
            spheres = new BoundingSphere[body.Meshes.Count];
            int i = 0;
            AISphere = new BoundingSphere(position, 75);
            wallSphere = new BoundingSphere(position, 8);
            foreach (ModelMesh mesh in body.Meshes)
            {
                spheres[i] = new BoundingSphere(position, 5);
                i++;
            }
            shoot = s;
            flashFire = false;
        }

        /// <summary>
        /// Collision tests use centers from earlier steps: the body spheres are re-centered before
        /// this call's move, AISphere and wallSphere after it, so range and wall checks use the
        /// previous call's position.
        /// </summary>
        public void Update(Player player, Pickup[] pickups, Weapon[] weapons, Obstical[] obsticals, ContentManager content)
        {
            Vector3 vecToPlay = new Vector3(position.X - player.position.X, 0, position.Z - player.position.Z);
            // Acos returns radians in 0 to pi, and a quarter turn is added in radians as well,
            // because Draw feeds rotation straight into CreateRotationY.
            rotation = (float)Math.Acos((player.position.Z - position.Z) / vecToPlay.Length()) + MathHelper.PiOver2;
            // A Y of 6000 or more marks the player as dead, since the shot and sword code park it
            // at (60,6000,60); health is held at 100 while it waits.
            if (player.position.Y >= 6000)
            {
                player.health = 100;
                spawntime++;
                // After 200 waiting calls the player loses all arms and ammo, gains a death and
                // lands at a random spot from 30 up to the far corner; the far corner must exceed
                // 30 on X and Z or Next throws.
                if (spawntime >= 200)
                {
                    spawntime = 0;
                    Weapon zero = new Weapon(content.Load<Model>("Content/rarm"), content.Load<Model>("Content/larm"),
                        content.Load<Model>("Content/rarmb"), content.Load<Model>("Content/larmb"), 0, "No Weapon", 0,
                        new Bullet(0, false, 0, 0, null, Vector3.Zero, Vector3.Zero));
                    player.ammor = 0;
                    player.ammol = 0;
                    player.ammorb = 0;
                    player.ammolb = 0;
                    player.Death++;
                    player.rarm = zero;
                    player.larm = zero;
                    player.larmb = zero;
                    player.rarmb = zero;
                    player.position = new Vector3(random.Next(30, (int)obsticals[obsticals.Length - 1].location.X), 0, randomTwo.Next(30, (int)obsticals[obsticals.Length - 1].location.Z));
                }
            }

            for (int i = 0; i < spheres.Length; i++)
            {
                spheres[i].Center = position;
            }
            // A killed AI reappears at a random spot from 10 up to the far corner with a fresh
            // pistol on all four arms.
            if (health <= 0)
            {
                player.Score++;

                position = new Vector3(new Random().Next(10, (int)obsticals[obsticals.Length - 1].location.X), 0, new Random().Next(10, (int)obsticals[obsticals.Length - 1].location.Z));
                Weapon pistol = new Weapon(content.Load<Model>("Content/pistol-topright"), content.Load<Model>("Content/pistol-topleft"),
        content.Load<Model>("Content/pistol-bright"), content.Load<Model>("Content/pistol-bleft"), 23, "Pistol",
        0, new Bullet(5, true, 0, 0, null, Vector3.Zero, Vector3.Zero));
                rarm = pistol;                                 
                larm = pistol;                         
                rarmb = pistol;                       
                larmb = pistol;                      

                health = 100;
            }

            // Combat runs only while the player's first sphere overlaps AISphere, so outside that
            // range the cooldown stays where it is.
            if (player.spheres[0].Intersects(AISphere))
            {
                if (fireRate == 0)
                {
                    // Only ray weapons shoot; a non-ray rarm with zero cooldown does nothing here
                    // and the cooldown stays at zero.
                    if (rarm.bullet.isRay)
                    {
                        // A weapon rate of 23 gives 123, so the next 123 in-range calls only count
                        // down and the shot after that fires.
                        fireRate = rarm.fireRate + 100;
                        // Fresh generators give each shot its own aim offset, wherever it is fired.
                        random = new Random();
                        randomTwo = new Random();
                        // The ray points from this AI to the player, jittered by -20 to 19 on X
                        // and Z, since Next's upper bound is exclusive.
                        Ray ray = new Ray(position, new Vector3(player.position.X - position.X + random.Next(-20, 20), 0, player.position.Z - position.Z + random.Next(-20, 20)));
                        // The whir cue depends only on the player's first sphere; the damage loop
                        // below checks every sphere.
                        float? ans = ray.Intersects(player.spheres[0]);
                        if (ans > 0 && ans != null)
                        {
                            if (!rarm.name.Equals("Sword"))
                                Game1.soundBank.PlayCue("whir");
                        }
                        // The first player sphere the ray crosses takes the shot; one shot hits
                        // once.
                        foreach (BoundingSphere sphere in player.spheres)
                        {
                            ans = ray.Intersects(sphere);
                            if (ans > 0 && ans != null)
                            {
                                // Damage comes from rarm's bullet alone, whatever the other three
                                // arms hold.
                                Game1.soundBank.PlayCue("body-hit");
                                player.health -= rarm.bullet.damage;
                                player.hit = true;
                                if (player.health <= 0)
                                {
                                    // Parks the player at the death height so the wait at the top
                                    // of Update takes over on later calls.
                                    player.position = new Vector3(60, 6000, 60);
                                    player.health = 100;
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    fireRate--;
                }
                // A sword works regardless of cooldown: any overlap between this AI's first body
                // sphere and a player sphere parks the player at the death height, leaving health
                // unchanged.
                if (rarm.name.Equals("Sword"))
                {
                    foreach (BoundingSphere sphere in player.spheres)
                    {
                        if (spheres[0].Intersects(sphere))
                        {
                            player.position = new Vector3(60, 6000, 60);
                        }
                    }
                }
            }

            foreach (Pickup p in pickups)
            {
                // Only arms still holding the pistol are replaced, with the weapon whose name
                // matches the pickup. If no weapon matches, the arm keeps the pistol; if several
                // match, the last one wins.
                if (spheres[0].Intersects(p.spheres))
                {
                    if (rarm.name.Equals("Pistol"))
                    {
                        foreach (Weapon w in weapons)
                        {
                            if (p.name.Equals(w.name))
                            {
                                rarm = w;
                            }

                        }
                    }
                    if (larm.name.Equals("Pistol"))
                    {
                        foreach (Weapon w in weapons)
                        {
                            if (p.name.Equals(w.name))
                            {
                                larm = w;
                            }
                        }
                    }
                    if (rarmb.name.Equals("Pistol"))
                    {
                        foreach (Weapon w in weapons)
                        {
                            if (p.name.Equals(w.name))
                            {
                                rarmb = w;
                            }
                        }
                    }
                    if (larmb.name.Equals("Pistol"))
                    {
                        foreach (Weapon w in weapons)
                        {
                            if (p.name.Equals(w.name))
                            {
                                larmb = w;
                            }
                        }
                    }
                }
            }
            // Leaving the arena past the far corner causes a random respawn inside it.
            if (position.X >= obsticals[obsticals.Length - 1].location.X 
                || position.Z >= obsticals[obsticals.Length - 1].location.Z)
            {
                // These draws use whatever generators the last shot or heading change left behind.
                position = new Vector3(random.Next(30, (int)obsticals[obsticals.Length - 1].location.X), 0, randomTwo.Next(30, (int)obsticals[obsticals.Length - 1].location.Z));
            }

            // Only an AI whose four arms are all pistols seeks pickups. The last non-pistol pickup
            // inside AISphere becomes the heading, stored as an offset from the current position.
            if (rarm.name.Equals("Pistol") && larm.name.Equals("Pistol") && rarmb.name.Equals("Pistol") && larmb.name.Equals("Pistol"))
            {
                foreach (Pickup p in pickups)
                {
                    if (AISphere.Intersects(p.spheres) && !p.name.Equals("Pistol"))
                    {
                        destination = new Vector3(p.location.X - position.X, 0, p.location.Z - position.Z);
                    }
                }
            }

            // With Y dropped, normalizing makes each call move exactly one unit; for example,
            // destination (30,0,40) gives a step of (0.6,0,0.8).
            Vector3 ad = new Vector3(destination.X, 0, destination.Z);
            ad.Normalize();

            oldPosition = position;
            position = new Vector3(ad.X + position.X, 0, ad.Z + position.Z);
            movingTime++;
            wallSphere.Center = position;
            AISphere.Center = position;
            // Touching any obstacle points the heading along (60,0,60), diagonally toward +X and
            // +Z. Setting movingTime to 110 brings the next random heading 40 calls later unless
            // another wall is touched.
            foreach (Obstical o in obsticals)
            {
                if (o.spheres[0].Intersects(wallSphere))
                {
                    movingTime = 110;
                    destination = new Vector3(60, 0, 60);
                }
            }
            if (movingTime >= 150)
            {
                wallSphere = new BoundingSphere(position, 8);
                movingTime = 0;
                // Seeding with the truncated position makes the heading repeatable for the same
                // integer X and Z; the new heading falls anywhere between minus and plus the far
                // corner on each axis.
                random = new Random((int)position.X);
                randomTwo = new Random((int)position.Z);
                destination = new Vector3(random.Next((int)(-1*obsticals[obsticals.Length - 1].location.X),
                    (int)obsticals[obsticals.Length - 1].location.X), 
                    0, randomTwo.Next((int)(-1 * obsticals[obsticals.Length - 1].location.Z),
                    (int)(obsticals[obsticals.Length - 1].location.Z)));
            }         
        }

        /// <summary>
        /// Draws the body and then each arm slot's own model (rarm.rarm, larm.larm and so on), all
        /// at this AI's position and yaw. The camera looks from cameraPosition toward
        /// playerPosition with a 45-degree view and clip planes at 1 and 10000.
        /// </summary>
        public void Draw(Vector3 playerPosition, float aspectRatio, Vector3 cameraPosition)
        {
            Matrix[] transform = new Matrix[body.Bones.Count];
            body.CopyAbsoluteBoneTransformsTo(transform);

            foreach (ModelMesh mesh in body.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    // Each bone transform places its mesh within the model; the result is then
                    // turned about Y at the origin and only afterwards moved to position, so the
                    // model spins in place.
                    effect.World = transform[mesh.ParentBone.Index] * Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, playerPosition, Vector3.Up);
                    effect.TextureEnabled = true;
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f),  aspectRatio, 1, 10000);
                }
                mesh.Draw();
            }
            transform = new Matrix[rarm.rarm.Bones.Count];
            rarm.rarm.CopyAbsoluteBoneTransformsTo(transform);
            foreach (ModelMesh mesh in rarm.rarm.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transform[mesh.ParentBone.Index] * Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, playerPosition, Vector3.Up);
                    effect.TextureEnabled = true;
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                    
                }
                mesh.Draw();
            }
            transform = new Matrix[larm.larm.Bones.Count];
            larm.larm.CopyAbsoluteBoneTransformsTo(transform);
            foreach (ModelMesh mesh in larm.larm.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transform[mesh.ParentBone.Index] * Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, playerPosition, Vector3.Up);
                    effect.TextureEnabled = true;
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                    
                }
                mesh.Draw();
            }
            transform = new Matrix[rarmb.rarmb.Bones.Count];
            rarmb.rarmb.CopyAbsoluteBoneTransformsTo(transform);
            foreach (ModelMesh mesh in rarmb.rarmb.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transform[mesh.ParentBone.Index] * Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, playerPosition, Vector3.Up);
                    effect.TextureEnabled = true;
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                    
                }
                mesh.Draw();
            }
            transform = new Matrix[larmb.larmb.Bones.Count];
            larmb.larmb.CopyAbsoluteBoneTransformsTo(transform);
            foreach (ModelMesh mesh in larmb.larmb.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = transform[mesh.ParentBone.Index] * Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, playerPosition, Vector3.Up);
                    effect.TextureEnabled = true;
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                }
                mesh.Draw();
            }
        }
    }
}
