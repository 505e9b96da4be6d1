using System;

namespace _7GameDevelopmentandDesign
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Game1's static Game is made first, so the window that reads the mouse and keys is
            // Game1's own, made after it.
            Game menu = Game1.game1;
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
