using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace _7GameDevelopmentandDesign
{
    /// <summary>
    /// What a weapon fires: a ray (isRay) or a thrown projectile that flies along direction.
    /// </summary>
    internal class Bullet
    {

        public int damage;

        public bool isRay;

        public int range;

        public float speed;

        public Model visual;

        public Vector3 direction;

        public Vector3 position;


        public Bullet(int d, bool iR, int r, float s, Model v, Vector3 dir, Vector3 p)
        {
            damage=d;

            isRay=iR;

            range=r;

            speed=s;

            visual=v;

            direction=dir;

            position=p;
        }

        // The 5-unit sphere is built from position on every read, so it follows the bullet
        // wherever position is moved.
        public BoundingSphere sphere
        {
            get { return new BoundingSphere(position, 5f); }
        }


        public void Update()
        {
            position += speed * direction;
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
                    effect.World = transform[mesh.ParentBone.Index] * Matrix.CreateTranslation(position);
                    effect.View = Matrix.CreateLookAt(cameraPosition, playerPosition, Vector3.Up);
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 1, 10000);
                }
                mesh.Draw();
            }
        }
    }
}
