/*
 * Plays whole matches through the shared Play driver and checks gameplay by real mouse and key
 * input plus direct writes to the game's fields: movement and arena bounds, pickups, both fire
 * buttons, throwing, melee, enemy behaviour, death and respawn, the shop and leaving to the menu.
 * Each test starts from Match, so enemies hold pistols and pickups stand in a column near the far
 * side. Fields are read or set by reflection through Get, and Frames advances the game, so each
 * assertion depends on the frame counts the test chose.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static _7GameDevelopmentandDesign.Tests.Play;

namespace _7GameDevelopmentandDesign.Tests
{
    public class MatchTests
    {
        /// <summary>
        /// First throws if no weapon of the match has that name, so a renamed definition fails here
        /// rather than in an assertion.
        /// </summary>
        static Weapon Named(Game1 game, string name)
        {
            return Get<Weapon[]>(game, "weapons").First(w => w.name == name);
        }

        /// <summary>
        /// Menu sets the enemy count to 1, so a match begun through Match has its one enemy in slot
        /// 0.
        /// </summary>
        static AI Enemy(Game1 game)
        {
            return Get<AI[]>(game, "enemies")[0];
        }

        /// <summary>
        /// Puts the enemy 6 units on the player's +X side, ready to fire, until a shot hits him: its
        /// aim is jittered, so some shots miss.
        /// </summary>
        static void ShootUntilHit(Game1 game, AI enemy, Player player)
        {
            int health = player.health;
            // Stops at a hit, after 40 frames, or once the player is at Y 6000, the height a
            // killed player is moved to.
            for (int i = 0; i < 40 && player.health == health && player.position.Y != 6000; i++)
            {
                // Set again every frame because the enemy moves itself during the frame; Y 0 is
                // the ground.
                enemy.position = new Vector3(player.position.X + 6, 0, player.position.Z);
                // The private fireRate is zeroed before each frame so the enemy is ready to fire
                // on that frame.
                typeof(AI).GetField("fireRate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(enemy, 0);
                Frames(game, 1);
            }
        }

        /// <summary>Puts the enemy at full health where the next shot looks for it.</summary>
        static void Place(AI enemy, Vector3 at)
        {
            enemy.position = at;
            // spheres[0] is a struct in an array and is written directly, so the shot sees the new
            // place on the very next frame.
            enemy.spheres[0].Center = at;
            enemy.health = 100;
        }

        [Fact]
        public void PlayerWalksJumpsAndStaysInTheArena()
        {
            Match(game =>
            {
                Player player = Get<Player>(game, "player");
                Obstical[] level = Get<Obstical[]>(game, "obsticals");
                float x = player.position.X;
                // With the pointer right of centre, W walks along +X: 10 frames move 20 units, 2
                // per frame, and 10 frames of S walk them back.
                MoveTo(game, 700, 300);
                Hold(Keys.W);
                Frames(game, 10);
                Assert.Equal(x + 20, player.position.X, 1);
                Hold(Keys.S);
                Frames(game, 10);
                Assert.Equal(x, player.position.X, 1);
                // One frame of Space lifts the player above 20; 40 frames with nothing held bring
                // him back to the ground or below.
                Hold(Keys.Space);
                Frames(game, 1);
                Assert.True(player.position.Y > 20);
                Hold();
                Frames(game, 40);
                Assert.True(player.position.Y <= 0);

                Obstical wall = level.First(o => o.name == "wall" && o.location.Z > 40);
                // Placed 20 units on the wall's +X side and facing -X with the pointer at the
                // left, 20 frames of W would carry him 40 units; staying more than 10 past the
                // wall shows the wall stopped him.
                player.position = wall.location + new Vector3(20, 0, 0);
                MoveTo(game, 100, 300);
                Hold(Keys.W);
                Frames(game, 20);
                Hold();
                Assert.True(player.position.X > wall.location.X + 10);

                // The last obstacle is the far corner; starting 5 beyond it in X, one frame must
                // bring him back between 30 and the corner's X.
                Vector3 corner = level[level.Length - 1].location;
                player.position = new Vector3(corner.X + 5, 0, 50);
                Frames(game, 1);
                Assert.InRange(player.position.X, 30, corner.X);

                // MonoGame's private ScrollY is written to turn the wheel by -240 for two frames
                // and then reset; the left arm's angle is then expected to be 4 above the right's.
                FieldInfo wheel = typeof(Mouse).GetField("ScrollY", BindingFlags.NonPublic | BindingFlags.Static);
                wheel.SetValue(null, -240);
                Frames(game, 2);
                wheel.SetValue(null, 0);
                Assert.Equal(4, Get<float>(player, "armRotatel") - Get<float>(player, "armRotater"), 3);
            });
        }

        [Fact]
        public void SelectedEmptySlotTakesThePickupWalkedOnto()
        {
            Match(game =>
            {
                Player player = Get<Player>(game, "player");
                Pickup[] pickups = Get<Pickup[]>(game, "pickups");
                // With no slot selected, standing on the pickup takes nothing.
                player.position = pickups[0].location;
                Frames(game, 1);
                Assert.Equal("No Weapon", player.larm.name);
                // Key 2 selects the second slot, shown red while the others stay black, and the
                // pickup underfoot goes into larm with the ammo from that weapon's definition.
                Hold(Keys.D2);
                Frames(game, 1);
                Hold();
                Assert.Equal(new[] { Color.Black, Color.Red, Color.Black, Color.Black }, new[] { player.colorOne, player.colorTwo, player.colorThree, player.colorFour });
                Assert.Equal(pickups[0].name, player.larm.name);
                Assert.Equal(Named(game, pickups[0].name).ammo, player.ammol);
                Assert.Equal("No Weapon", player.rarm.name);

                // A full slot keeps its weapon when he walks onto a pickup of another name.
                Weapon held = player.larm;
                player.position = pickups.First(p => p.name != held.name).location;
                Frames(game, 1);
                Assert.Same(held, player.larm);
            });
        }

        [Fact]
        public void ClicksFireTheirSlotsRayWeapons()
        {
            Menu(game =>
            {
                // One raise of the enemy count gives two enemies, then Start.
                Click(game, 615, 125);
                Click(game, 60, 210);
                Player player = Get<Player>(game, "player");
                AI[] enemies = Get<AI[]>(game, "enemies");
                // The player's X and Z at Y 0; both enemies are placed relative to it.
                Vector3 ground = new Vector3(player.position.X, 0, player.position.Z);
                player.rarm = Named(game, "M4");
                player.ammor = 5;
                player.larm = Named(game, "Shotgun");
                player.ammol = 5;
                player.rarmb = Named(game, "Shotgun");
                player.ammorb = 5;
                player.larmb = Named(game, "M4");
                player.ammolb = 5;
                // Each slot deals its own damage to the enemy on its ray; the other is untouched.
                Place(enemies[0], ground + new Vector3(0, 0, 40));
                Place(enemies[1], ground + new Vector3(30, 0, 0));
                // A left click with the pointer to the right fires the two front slots along +X:
                // enemies[1], 30 units that way, loses both damages, 100 - 15 - 45 = 40,
                // enemies[0] on +Z keeps 100, and only rarm and larm spend a round.
                Click(game, 700, 300);
                Assert.Equal(100 - 15 - 45, enemies[1].health);
                Assert.Equal(100, enemies[0].health);
                Assert.Equal(new[] { 4, 4, 5 }, new[] { player.ammor, player.ammol, player.ammorb });

                // The back rays follow the arm as drawn, in radians, 45 degrees downward.
                MoveTo(game, 400, 500);
                Frames(game, 1);
                float arm = Get<float>(player, "armRotater");
                // enemies[1] goes 5.5 units along the negated arm direction, built from the sine
                // and cosine of armRotater, where the back ray points; enemies[0] on the front
                // side must stay untouched.
                Place(enemies[0], ground + new Vector3(40, 0, 0));
                Place(enemies[1], ground - 5.5f * new Vector3((float)Math.Sin(arm), 0, (float)Math.Cos(arm)));
                // Button 3 fires the back slots: their Shotgun and M4 again take 60, leaving 40,
                // and rarmb spends one round.
                Click(game, 400, 500, 3);
                Assert.Equal(100 - 45 - 15, enemies[1].health);
                Assert.Equal(100, enemies[0].health);
                Assert.Equal(4, player.ammorb);
            });
        }

        [Fact]
        public void GThrowsTheSelectedWeapon()
        {
            Match(game =>
            {
                Player player = Get<Player>(game, "player");
                AI enemy = Enemy(game);
                // The Sword goes in rarm and key 1 selects it; G then throws it, emptying the slot
                // and its ammo and leaving one projectile that moves toward +X, where the pointer
                // is.
                player.rarm = Named(game, "Sword");
                player.ammor = 3;
                MoveTo(game, 700, 300);
                Hold(Keys.D1);
                Frames(game, 1);
                Hold(Keys.G);
                Frames(game, 1);
                Hold();
                Assert.Equal("No Weapon", player.rarm.name);
                Assert.Equal(0, player.ammor);
                Bullet thrown = Assert.Single(player.projectiles);
                float x = thrown.position.X;
                Frames(game, 1);
                Assert.True(thrown.position.X > x);

                // An enemy 4 units ahead is hit on the next frame: the thrown Sword takes 80 and
                // the projectile is removed.
                enemy.position = thrown.position + new Vector3(4, 0, 0);
                Frames(game, 1);
                Assert.Equal(100 - 80, enemy.health);
                Assert.Empty(player.projectiles);

                // A thrown Knife moved onto the first obstacle's location is removed on the next
                // frame.
                player.larm = Named(game, "Knife");
                Hold(Keys.D2);
                Frames(game, 1);
                Hold(Keys.G);
                Frames(game, 1);
                Hold();
                Assert.Single(player.projectiles).position = Get<Obstical[]>(game, "obsticals")[0].location;
                Frames(game, 1);
                Assert.Empty(player.projectiles);
            });
        }

        [Fact]
        public void SwordHurtsTouchingEnemies()
        {
            Match(game =>
            {
                Player player = Get<Player>(game, "player");
                AI enemy = Enemy(game);
                // Touching with no Sword takes nothing.
                enemy.position = player.position;
                Frames(game, 1);
                Assert.Equal(100, enemy.health);

                // With a Sword in larmb, one frame of touching takes 30.
                player.larmb = Named(game, "Sword");
                enemy.position = player.position;
                Frames(game, 1);
                Assert.Equal(100 - 30, enemy.health);
            });
        }

        [Fact]
        public void EnemiesRoamTurnTakePickupsShootAndRespawn()
        {
            Match(game =>
            {
                Player player = Get<Player>(game, "player");
                AI enemy = Enemy(game);
                Pickup[] pickups = Get<Pickup[]>(game, "pickups");
                Vector3 at = enemy.position;
                // Left alone for three frames, the enemy moves.
                Frames(game, 3);
                Assert.NotEqual(at, enemy.position);

                // Standing on the first obstacle, one frame sets the destination expected at
                // (60,0,60).
                enemy.position = Get<Obstical[]>(game, "obsticals")[0].location;
                Frames(game, 1);
                Assert.Equal(new Vector3(60, 0, 60), enemy.destination);

                // Every pickup becomes one M4 at (120,0,100), 20 units from the enemy, which gets
                // up to 40 frames to take it in place of its Pistol.
                Pickup m4 = new Pickup(true, 0, pickups[0].visual, "M4", new Vector3(120, 0, 100));
                for (int i = 0; i < pickups.Length; i++)
                    pickups[i] = m4;
                enemy.position = new Vector3(140, 0, 100);
                for (int i = 0; i < 40 && enemy.rarm.name == "Pistol"; i++)
                    Frames(game, 1);
                Assert.Equal("M4", enemy.rarm.name);

                int health = player.health;
                ShootUntilHit(game, enemy, player);
                Assert.True(player.health < health);

                // Zero health respawns the enemy within one frame at 100 with a Pistol and scores
                // one point for the player.
                enemy.health = 0;
                Frames(game, 1);
                Assert.Equal(100, enemy.health);
                Assert.Equal(1, player.Score);
                Assert.Equal("Pistol", enemy.rarm.name);

                // One past the far corner before it has fired or picked a heading comes back inside.
                Vector3 corner = Get<Obstical[]>(game, "obsticals").Last().location;
                AI fresh = new AI(corner + new Vector3(5, 0, 5), enemy.body, enemy.rarm, enemy.larm, enemy.rarmb, enemy.larmb, 50, null);
                // The fresh enemy replaces slot 0, so the next frame updates it.
                Get<AI[]>(game, "enemies")[0] = fresh;
                Frames(game, 1);
                Assert.True(fresh.position.X < corner.X && fresh.position.Z < corner.Z);
            });
        }

        [Fact]
        public void KilledPlayerWaitsInTheHoldingAreaThenRespawns()
        {
            Match(game =>
            {
                Player player = Get<Player>(game, "player");
                // At one health point the first hit kills; the M4 and 9 rounds are given so the
                // respawn can be seen to clear them.
                player.rarm = Named(game, "M4");
                player.ammor = 9;
                player.health = 1;
                ShootUntilHit(game, Enemy(game), player);
                // Killed, he is held at Y 6000: 199 more frames keep him there, and the 200th
                // returns him with one death counted, full health, four empty slots and no ammo in
                // rarm.
                Assert.Equal(6000, player.position.Y);

                Frames(game, 199);
                Assert.Equal(6000, player.position.Y);
                Frames(game, 1);
                Assert.True(player.position.Y < 6000);
                Assert.Equal(1, player.Death);
                Assert.Equal(100, player.health);
                Assert.All(new[] { player.rarm, player.larm, player.rarmb, player.larmb }, w => Assert.Equal("No Weapon", w.name));
                Assert.Equal(0, player.ammor);
            });
        }

        [Fact]
        public void BOpensTheShopAndEnterOrRightClickClosesIt()
        {
            Match(game =>
            {
                // B opens the shop and Enter closes it; holding B for two frames leaves it open,
                // and a right click closes it.
                Hold(Keys.B);
                Frames(game, 1);
                Assert.True(Game1.buy);
                Hold(Keys.Enter);
                Frames(game, 1);
                Assert.False(Game1.buy);
                Hold(Keys.B);
                Frames(game, 2);
                Assert.True(Game1.buy);
                Hold();
                Click(game, 400, 300, 3);
                Assert.False(Game1.buy);
            });
        }

        [Fact]
        public void EscapeReturnsToTheMenuAndStartBeginsANewMatch()
        {
            Match(game =>
            {
                Player first = Get<Player>(game, "player");
                first.Score = 3;
                // Escape goes back to the menu, ends the match and sets the current player's score
                // to 0.
                Hold(Keys.Escape);
                Frames(game, 1);
                Hold();
                Assert.True(Game1.menu);
                Assert.False(Game1.made);
                Assert.Equal(0, first.Score);

                // After two frames on the menu, Start builds a new Player object.
                Frames(game, 2);
                Click(game, 60, 210);
                Assert.True(Game1.made);
                Assert.NotSame(first, Get<Player>(game, "player"));
            });
        }
    }
}
