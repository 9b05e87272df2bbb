/*
 * Models one bomb that drifts over the play area, glows, and explodes after its lifetime unless
 * dropped into the box of its own color. Update moves it, lets the manager bounce it off the boxes
 * and screen edges, and advances a lifetime clock that drives the glow rate and the explosion
 * frames. Draw renders it inside a sprite batch the caller has already begun. Each bomb subscribes
 * to the page's drop event when it is built and leaves through the manager, which delays the
 * actual list removal.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bombas.Classes
{
    public class Bomba
    {
        protected Texture2D textura;
        protected Texture2D texturaBrilhante;
        protected Texture2D texturaExplosaoPequena;
        protected Texture2D texturaExplosaoGrande;

        protected Vector2 position;
        protected Vector2 velocity;

        protected int radius;
        protected float speed;

        protected GamePage game;

        protected SpriteBatch spriteBatch;
        protected BombasManager bombasManager;

        protected BombasManager.Cores tipo;

        protected float tempoDeVidaMax;
        protected float tempoDeVida;

        protected float frequencia;
        protected bool altered;

        protected float tempoDeExplosao;
        protected bool removida;

        // parte para gerar bolinhas aleatoriamente
        protected static Random random = new Random((int)DateTime.Now.Ticks);

        public BombasManager.Cores Tipo { get { return tipo; } }

        public Texture2D Textura { get { return textura; } }

        public Vector2 Position { 
            get { 
                return position; 
            } 
            set {
                position = value;
            }
        }

        public Vector2 Velocity { 
            get {
                return velocity;
            }
            set {
                velocity = value;
            }
            
        }

        public int Radius { get { return radius; } }

        public float Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }

        // Construtor
        public Bomba(GamePage game, Vector2 position, Texture2D textura, Texture2D texturaBrilhante, 
                     Texture2D texturaExplosaoPequena, Texture2D texturaExplosaoGrande, BombasManager.Cores tipo, float tempoDeVidaMax)
        {
            this.game = game;

            bombasManager = game.BombasManager;
            spriteBatch = game.SpriteBatch;

            this.position = position;
            this.textura = textura;
            this.texturaBrilhante = texturaBrilhante;
            this.texturaExplosaoPequena = texturaExplosaoPequena;
            this.texturaExplosaoGrande = texturaExplosaoGrande;

            this.tipo = tipo;

            this.tempoDeVidaMax = tempoDeVidaMax;

            speed = 110;
           
            // Any angle gives a unit vector, so velocity holds only the direction; each step moves
            // speed times elapsed seconds along it.
            float angle = (float)(4 * random.NextDouble() * Math.PI);
            velocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)); 

            // The collision radius is 45% of the texture width, e.g. a 64-pixel texture gives
            // (int)28.8 = 28.
            radius = (int)(0.45f * textura.Width);

            tempoDeExplosao = 0.15f;

            tempoDeVida = 0;

            altered = false;
            removida = false;

            frequencia = 0.7f;

            // Every bomb subscribes, so each drop reaches all bombs and is filtered in the
            // handler.
            game.OnBombaNaCaixaEventHandler += this.OnBombaNaCaixa;
        }

        public void OnBombaNaCaixa(object source, BombaNaCaixaArgs args)
        {
            if (args.SelectedBomba != this)
                return;

            // A match removes the bomb at once; a mismatch pushes the lifetime just past the
            // maximum so the explosion sequence starts on the next Update.
            if (args.Caixa.Tipo == args.SelectedBomba.Tipo)
            {
                removida = true;
                bombasManager.Remove(this);
            }

            else
                tempoDeVida = tempoDeVidaMax + 0.001f;
        }

        public void Draw()
        {
            spriteBatch.Draw(textura, position, null, Color.White, 0, new Vector2(textura.Width / 2, textura.Height / 2), 1, SpriteEffects.None, 0.5f);
            
            //parte para dar uma impressao de pisca-pisca
            spriteBatch.End();
            // The glow needs additive blending, so the caller's batch is ended and a separate
            // immediate one is used; the Begin() afterward reopens a default batch so the caller's
            // remaining draws and final End still pair up.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);
            spriteBatch.Draw(texturaBrilhante, position, null, Color.White * Brilhancia(), 0, new Vector2(textura.Width / 2, textura.Height / 2), 1, SpriteEffects.None, 0.5f);

            spriteBatch.End();
            spriteBatch.Begin();
        }

        public void Update(TimeSpan dt)
        {
            position = position + speed * (float)dt.TotalSeconds * velocity;

            // The manager may flip velocity components in place through the ref parameter.
            bombasManager.CheckColisionBox(position, ref velocity, radius);

            //parte para mudar a imagem da Bomba para explosao
            tempoDeVida += (float)dt.TotalSeconds;   
            
            // With tempoDeVidaMax 5 and tempoDeExplosao 0.15: past 2.5 s the glow goes from 0.7 to
            // 2.1; past 5 s the small explosion shows and the glow stops; past 5.15 s the large
            // one shows and the bomb halts; past 5.6 s it fires the exploded event and leaves.
            // Only one branch runs per call, so the half-life branch can delay a due stage by one
            // frame.
            if (tempoDeVida > tempoDeVidaMax / 2 && !altered)
            {
                frequencia *= 3;
                altered = true;
            }
            
            else if (tempoDeVida > tempoDeVidaMax + 4 * tempoDeExplosao && !removida)
            {
                // removida blocks a second exploded event or Remove, since the bomb keeps updating
                // until the manager flushes it, and it is already set after a matching drop.
                removida = true;
                game.fireOnBombaExploded(this);
                bombasManager.Remove(this);
            }                
            else if (tempoDeVida > tempoDeVidaMax + tempoDeExplosao)
            {
                textura = texturaExplosaoGrande;
                speed = 0;
            }
            else if (tempoDeVida > tempoDeVidaMax)
            {
                frequencia = -1;
                textura = texturaExplosaoPequena;
            }
        }

        // Esta função faz as bombas brilharem de acordo com uma função seno de frequencia input
        // quanto maior o frequencia, maós oscilacóes acontecem na mesma unidade de tempo
        private float Brilhancia()
        {
            // sin² pulses between 0 and 1 twice per sine period, so at 0.7 a flash comes about
            // every 0.71 s; the negative value set when the explosion starts turns the glow off.
            if (frequencia > 0)
                return (float)(Math.Sin(2 * Math.PI * frequencia * tempoDeVida) * Math.Sin(2 * Math.PI * frequencia * tempoDeVida));
            else
                return 0;
        }

        public void Drag()
        {
            // Speed zero holds the bomb still while dragged; velocity is kept, and a collision
            // with another bomb sets speed back to 110.
            speed = 0;
        }
    }
}
