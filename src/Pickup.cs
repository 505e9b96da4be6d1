/*
 * Describes a collectable item at a fixed location with a radius-5 collision sphere, which
 * AI.Update checks for contact and for range, and draws its model there unrotated.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace _7GameDevelopmentandDesign
{
    internal class Pickup
    {

        public bool isWeapon;

        public int healthGain;

        public Model visual;

        /// <summary>
        /// Built once in the constructor from location; assigning location later leaves the sphere
        /// where it was.
        /// </summary>
        public BoundingSphere spheres;

        public string name;
        public Vector3 location;


        public Pickup(bool iW, int hG, Model v, string n, Vector3 l)
        {
            isWeapon=iW;

            healthGain=hG;

            visual=v;

            name=n;
            location = l;

            spheres = new BoundingSphere(location, 5f);
        }


        public void draw(Vector3 playerPosition, float aspectRatio, Vector3 cameraPosition)
        {
            Matrix[] transform = new Matrix[visual.Bones.Count];
            visual.CopyAbsoluteBoneTransformsTo(transform);

            foreach (ModelMesh mesh in visual.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    // The zero-angle rotation leaves the model unturned, so only the bone
                    // transform and the move to location apply.
                    effect.World = transform[mesh.ParentBone.Index] * Matrix.CreateRotationY(0f) * Matrix.CreateTranslation(location);
                    effect.View = Matrix.CreateLookAt(cameraPosition, playerPosition, Vector3.Up);
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                }
                mesh.Draw();
            }
        }
    }
}
