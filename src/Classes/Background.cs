/*
 * Animates and draws three layered wave textures, loaded from the content names "Onda 1" to "Onda
 * 3", that drift around the top-left corner. Update adds elapsed seconds to tempo and moves each
 * layer on its own sine periods. Draw issues its calls on the page's SpriteBatch, so it belongs
 * between that batch's Begin and End.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Bombas;

namespace Bombas.Classes
{
    public class Background
    {
        private GamePage game;
        private Texture2D[] texturas;
        private Vector2[] positions;
        private double tempo;

        public Background(GamePage game)
        {
            this.game = game;
            texturas = new Texture2D[3];
            positions = new Vector2[3];
            tempo = 0f;
        }

        public void Load()
        {
            for (int i = 0; i < 3; i++)
            {
                texturas[i] = game.ContentManager.Load<Texture2D>("Onda " + (i + 1));
                positions[i] = Vector2.Zero;
            }
        }

        public void Update(TimeSpan dt)
        {
            tempo += dt.TotalSeconds;

            // Layer 0 sways 30 pixels either way with a 5-second period and 10 pixels vertically
            // with a 3-second period, raised by 5; at tempo 1.25 s, X is 30*sin(pi/2) = 30.
            positions[0].X = (float)(30 * Math.Sin(2 * Math.PI / 5 * tempo));
            positions[0].Y = (float)(10 * Math.Sin(2 * Math.PI / 3 * tempo)) - 5;

            positions[1].X = (float)(30 * Math.Sin(2 * Math.PI / 4 * tempo));
            positions[1].Y = (float)(10 * Math.Sin(2 * Math.PI / 2 * tempo));

            positions[2].X = (float)(30 * Math.Sin(2 * Math.PI / 3.1 * tempo));
            positions[2].Y = (float)(7 * Math.Sin(2 * Math.PI / 1.2 * tempo)) + 7;
        }

        public void Draw()
        {
            for (int i = 0; i < 3; i++)
            {
                game.SpriteBatch.Draw(texturas[i], positions[i], Color.White);
            }
        }
    }
}
