/*
 * Static helpers test XNA models for collisions using the bounding spheres stored on their meshes,
 * sphere against sphere or ray against model, and read a model's position from its first mesh.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace _7GameDevelopmentandDesign
{
    class Collision
    {
        public static bool Intersects(BoundingSphere sphereOne, BoundingSphere sphereTwo)
        {
            // Spheres with radii 1 and 2 whose centers are 2.5 apart overlap, since 2.5 is less
            // than 3.
            return sphereOne.Intersects(sphereTwo);

        }
        public static void Update(Vector3 location, Model model)
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
            }
        }
        public static bool bulletIntersects(Model first, Ray ray)
        {
            // True when the ray crosses any mesh's bounding sphere, in the model's own untransformed
            // coordinates; an empty mesh list gives false.
            foreach (ModelMesh mesh in first.Meshes)
            {
                // A null distance means a miss; the first hit ends the search.
                if (ray.Intersects(mesh.BoundingSphere) != null)
                    return true;
            }
            return false;
        }
        public static Vector3 location(Model first)
        {
            // Only the first mesh counts, untransformed; a model with no meshes makes this
            // indexing throw.
            return first.Meshes[0].BoundingSphere.Center;
        }
    }
}
