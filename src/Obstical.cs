using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace _7GameDevelopmentandDesign
{
    /// <summary>
    /// One entry of a level: a wall or block, or a spawn mark when the name is "SPAWN".
    /// </summary>
    internal class Obstical
    {

        public string name;

        public Model visual;

        public Vector3 location;

        public BoundingSphere[] spheres;


        public Obstical(string n, Model v, Vector3 l)
        {
            name=n;

            visual=v;

            location = l;

            // One sphere per mesh, the mesh's own sphere moved to the obstacle's location.
            spheres = new BoundingSphere[visual.Meshes.Count];
            int counter = 0;
            foreach (ModelMesh mesh in visual.Meshes)
            {
                spheres[counter] = new BoundingSphere(location + mesh.BoundingSphere.Center, mesh.BoundingSphere.Radius);
                counter++;
            }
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
                    effect.World = transform[mesh.ParentBone.Index] * Matrix.CreateTranslation(location);
                    effect.View = Matrix.CreateLookAt(cameraPosition, playerPosition, Vector3.Up);
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                }
                mesh.Draw();
            }
        }
    }
}
