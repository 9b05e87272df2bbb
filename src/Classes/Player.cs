/*
 * Tracks lives and score for one game, driven by events raised on the page. Each explosion takes
 * one of six lives, and each bomb dropped into a box of its own colour adds a point. When lives
 * reach zero, Draw shows a game-over image. Three seconds later, Update stores the score in
 * MainPage's data source and navigates back once. Layout treats viewport.Height as the horizontal
 * extent and viewport.Width as the vertical one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bombas.Classes
{
    public class Player
    {
        protected SpriteBatch spriteBatch;
        protected Viewport viewport;

        protected Texture2D vidaTexture;
        protected Texture2D vidaVaziaTexture;
        protected Texture2D bombaTexture;
        protected Texture2D gameOverTexture;

        protected SpriteFont font;

        protected int vidasMax;
        protected int vidas;
        protected int pontuacao;
        protected bool perdeu;
        protected bool voltou;

        protected GamePage game;

        protected float tempo;
        protected float tempoPerdeu;

        public bool Perdeu { get { return perdeu; } }

        public Player(GamePage game)
        {
            this.game = game;
            this.spriteBatch = game.SpriteBatch;
            this.viewport = game.Viewport;

            game.OnBombaNaCaixaEventHandler += OnBombaNaCaixa;
            game.OnBombaExplodedEventHandler += OnBombaExploded;
            vidasMax = 6;
            vidas = vidasMax;
            pontuacao = 0;
            perdeu = false;
            voltou = false;
            
            tempo = 0;
        }
        public void OnBombaExploded(object source, BombaExplodedArgs args)
        {
            vidas--;
            // tempoPerdeu is captured only on the step that brings lives to exactly zero, which
            // starts the three-second delay in Update.
            if (vidas == 0)
            {
                tempoPerdeu = tempo;
                perdeu = true;
            }

        }
        public void OnBombaNaCaixa(object source, BombaNaCaixaArgs args)
        {
            if (args.Caixa.Tipo == args.SelectedBomba.Tipo)
            {
                pontuacao++;
            }
        }

        public void Load(Texture2D vidaTexture, Texture2D vidaVaziaTexture, Texture2D bombaTexture, Texture2D gameOverTexture, SpriteFont font)
        {
            this.vidaTexture = vidaTexture;
            this.vidaVaziaTexture = vidaVaziaTexture;
            this.bombaTexture = bombaTexture;
            this.gameOverTexture = gameOverTexture;
            this.font = font;
        }

        public void Update(TimeSpan dt)
        {
            tempo += (float)dt.TotalSeconds;

            // voltou makes this one-shot; without it, GoBack and the score write would repeat on
            // every frame after the delay.
            if(perdeu && tempo - tempoPerdeu > 3 && game.NavigationService.CanGoBack && !voltou) 
            {
                voltou = true;
                // Setting LastScore adds the score to the shared sorted list and refreshes the
                // main page's caption before leaving.
                MainPage.Instance.myDataSource.LastScore = pontuacao;
                game.NavigationService.GoBack();
            }
        }

        public void Draw(float caixasWidth)
        {
            int i;
            // Full icons are drawn for the remaining lives, then empty icons up to vidasMax; with
            // 4 lives, slots 0 to 3 are full and slots 4 and 5 are empty.
            for (i = 0; i < vidas; i++)
            {
                spriteBatch.Draw(vidaTexture, Position(caixasWidth, i), Color.White);
            }
            while (i < vidasMax)
            {
                spriteBatch.Draw(vidaVaziaTexture, Position(caixasWidth, i), Color.White);
                i++;
            }

            String s = "" + pontuacao;
            // The score text is right-aligned to end 5 pixels left of the bomb icon. That icon is
            // drawn at 30% scale, flush against caixasWidth from the right edge.
            spriteBatch.DrawString(font, s, new Vector2(viewport.Height - caixasWidth - font.MeasureString(s).X - bombaTexture.Width*0.3f - 5, 5), Color.White);
            spriteBatch.Draw(bombaTexture, new Vector2(viewport.Height - caixasWidth - bombaTexture.Width*0.3f, 5), null, Color.White, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);

            if (perdeu)
            {
                // The image is centred using Height for x and Width for y, which matches the rest
                // of this layout.
                spriteBatch.Draw(gameOverTexture, new Vector2(viewport.Height / 2 - gameOverTexture.Width/2, viewport.Width / 2 - gameOverTexture.Height/2), Color.White);
            }
        }
        private Vector2 Position(float caixasWidth, int i)
        {
            // Slots are spaced by the icon width plus 5 pixels, starting at caixasWidth; with a
            // 40-pixel icon, slot 2 starts at caixasWidth + 90.
            return new Vector2(caixasWidth + (vidaTexture.Width+5) * i, 5);
        }
    }
}
