using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace _7GameDevelopmentandDesign
{
    /// <summary>
    /// Weapon held in one of the four arm slots; each slot draws its own part model.
    /// </summary>
    internal class Weapon
    {

        public Model rarm;

        public Model larm;

        public Model rarmb;

        public Model larmb;

        public int damage;

        public string name;

        public int fireRate;

        public Bullet bullet;

        // Set by the weapon definitions and copied into the slot's ammo on pickup.
        public int ammo;


        public Weapon(Model r, Model l, Model rb, Model lb, int d, string n, int fR, Bullet b)
        {
            rarm=r;

            larm=l;

            rarmb=rb;

            larmb=lb;

            damage=d;

            name=n;

            fireRate=fR;

            bullet=b;
        }
    }
}
