using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace _7GameDevelopmentandDesign
{
    /// <summary>
    /// Reads the level and weapon definition files, one record a line, loading each model named
    /// through the content manager.
    /// </summary>
    internal class MapReader
    {
        /// <summary>
        /// A level line is "name x y z"; the model is Content/name. The entries come back in file
        /// order, so the last line is the far corner.
        /// </summary>
        public static Obstical[] ReadText(string path, ContentManager content)
        {
            List<Obstical> obsticals = new List<Obstical>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] data = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (data.Length == 0)
                    continue;
                obsticals.Add(new Obstical(data[0], content.Load<Model>("Content/" + data[0]),
                    new Vector3(ReadFloat(data[1]), ReadFloat(data[2]), ReadFloat(data[3]))));
            }
            return obsticals.ToArray();
        }

        /// <summary>
        /// A weapon line is "name damage fireRate ammo isRay rarm larm rarmb larmb", the last four
        /// being the part models drawn on each slot.
        /// </summary>
        public static Weapon[] ReadWeaponDef(string path, ContentManager content)
        {
            List<Weapon> weapons = new List<Weapon>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] data = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (data.Length == 0)
                    continue;
                int damage = int.Parse(data[1]);
                Weapon weapon = new Weapon(content.Load<Model>("Content/" + data[5]), content.Load<Model>("Content/" + data[6]),
                    content.Load<Model>("Content/" + data[7]), content.Load<Model>("Content/" + data[8]), damage, data[0],
                    int.Parse(data[2]), new Bullet(damage, bool.Parse(data[4]), 0, 0, null, Vector3.Zero, Vector3.Zero));
                weapon.ammo = int.Parse(data[3]);
                weapons.Add(weapon);
            }
            return weapons.ToArray();
        }

        static float ReadFloat(string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
