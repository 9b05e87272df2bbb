/*
 * Draws a coloured box that bobs in place and switches between two frames every third of a second.
 * Whenever BombasManager reports a new bomb of the box's colour, it briefly pushes its cannon
 * sprite sideways. The constructor subscribes to game.BombasManager, so that manager must exist
 * before any box is built. Load must supply the textures before Draw runs, and Update advances the
 * shared tempo clock that both drive.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;


namespace Bombas.Classes
{
    public class Caixa
    {
        protected Texture2D textura1;
        protected Texture2D textura2;
        protected Texture2D canhaoTextura;

        protected float tempo;

        protected Vector2 position;
        protected Vector2 canhaoPosition;

        protected float tempoCanhao;

        protected GamePage game;

        protected SpriteBatch spriteBatch;
        public Texture2D Textura { get { return textura1; } }
        protected BombasManager.Cores tipo;
        public BombasManager.Cores Tipo { get { return tipo; } }

        protected bool mexerCanhao;
        public Caixa(GamePage game, int x, int y, BombasManager.Cores tipo)
        {
            this.game = game;

            spriteBatch = game.SpriteBatch;

            position = new Vector2(x, y);
            canhaoPosition = Vector2.Zero;

            this.tipo = tipo;

            tempo = 0;

            mexerCanhao = false;

            game.BombasManager.OnBombaCriadaEventHandler += OnBombaCriada;

        }

        /// <summary>
        /// Records when a bomb of this box's colour appears; from that moment, Update plays the
        /// cannon recoil for 0.8 s.
        /// </summary>
        private void OnBombaCriada(object source, BombaCriadaArgs args)
        {
            if (args.Tipo == this.tipo)
            {
                tempoCanhao = tempo;
                mexerCanhao = true;
            }

        }


        public void Load(Texture2D textura1, Texture2D textura2, Texture2D canhaoTextura)
        {
            this.textura1 = textura1;
            this.textura2 = textura2;
            this.canhaoTextura = canhaoTextura;
        }

        public void Draw()
        {
            Texture2D textura;
            // The frame changes every third of a second: at tempo 0.5, (int)1.5 is 1, which is
            // odd, so textura2 is drawn.
            if ((int)(tempo * 3) % 2 == 0)
                textura = textura1;
            else
                textura = textura2;

            float[] periodo = new float[2];
            if (tipo == BombasManager.Cores.Azul)
            {
                periodo[0] = 2.5f;
                periodo[1] = 3.5f;
            }
            else
            {
                periodo[0] = 3.5f;
                periodo[1] = 2.5f;
            }

            // The factor 2*(int)tipo-1 is -1 for the colour with value 0 and +1 for value 1, so
            // those boxes sway in mirror directions. Squaring the sine keeps the offset between 0
            // and 4 pixels in X and between 0 and 7 pixels in Y.
            Vector2 offset = new Vector2((2 * (int)tipo - 1) * 4*(float)Math.Pow(Math.Sin(2 * Math.PI / periodo[0] * tempo), 2),
                             7*(float)Math.Pow(Math.Sin(2 * Math.PI / periodo[1] * tempo), 2));

            spriteBatch.Draw(textura, position + offset, Color.White);
            spriteBatch.Draw(canhaoTextura, position + canhaoPosition + offset, Color.White);
        }

        public void Update(TimeSpan dt)
        {
            tempo += (float)dt.TotalSeconds;
            float dtCanhao = tempo - tempoCanhao;
            if (dtCanhao > 0.8f) mexerCanhao = false;
            if (mexerCanhao)
            {
                int dir = (int)tipo == 0 ? -1 : 1;
                // A Gaussian pulse peaks at 25 pixels when 5*dtCanhao-2 is 0, which is 0.4 s after
                // the bomb. At 0 s and at 0.8 s it is 25*e^-4, about 0.46 pixels, so the cannon is
                // nearly at rest before the 0.8 s cutoff snaps it to zero.
                canhaoPosition = dir * new Vector2(25 * (float)Math.Exp(-Math.Pow(5 * dtCanhao - 2, 2)), 0);
                return;
            }
            canhaoPosition = Vector2.Zero;
        }
    }
}
