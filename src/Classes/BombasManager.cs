/*
 * Owns the list of live bombs: it spawns them on a timer at free spots in a creation area, updates
 * and draws them, and resolves bomb–bomb and bomb–box collisions. Every 15 seconds the game gets
 * harder: the spawn interval and bomb lifetime shrink and the cap on live bombs rises. Removals
 * requested during updates are queued in the nested Remover and applied once per frame after all
 * bombs have updated. Load must run before CreationArea is set, because the setter reads a texture
 * size.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Bombas.Classes
{
    public class BombasManager
    {
        public delegate void BombaCriadaEventHandler(object source, BombaCriadaArgs args);
        public enum Cores { Azul, Branco };
        private int numBombas;

        private GamePage game;

        private SpriteBatch spriteBatch;
        private ContentManager contentManager;
        private Rectangle creationArea;

        private List<Bomba> bombas;
        private Remover remover;

        private Random random; 

        private Texture2D bombaAzulTexture;
        private Texture2D bombaBrancaTexture;
        private Texture2D bombaBrilhanteTexture;
        private Texture2D bombaExplosaoPequenaTexture;
        private Texture2D bombaExplosaoGrandeTexture;

        private double tempo;
        private double tempoAnterior;

        private float tempoDaFrequencia;

        private float frequencia;
        private float maxBombas;
        private float tempoDeVidaMax;

        public event BombaCriadaEventHandler OnBombaCriadaEventHandler;

        public Rectangle CreationArea
        {
            get { return creationArea; }
            set
            {
                // Shrinks the area by half a white-bomb texture on each side so spawned sprites
                // stay inside; e.g. a 64x64 texture turns (100,0,600,480) into (132,32,536,416).
                creationArea = new Rectangle(value.X + bombaBrancaTexture.Width / 2, value.Y + bombaBrancaTexture.Height / 2,
                                             value.Width - bombaBrancaTexture.Width, value.Height - bombaBrancaTexture.Height);
            }
        }

        public BombasManager(GamePage game)
        {
            this.game = game;

            spriteBatch = game.SpriteBatch;
            contentManager = game.ContentManager;

            bombas = new List<Bomba>();
            remover = new Remover(bombas);

            random = new Random((int)DateTime.Now.Ticks);

            tempo = 0;
            tempoAnterior = 0;

            // Starting just under the 2 s interval makes the first bomb appear about 0.1 s into
            // play.
            tempoDaFrequencia = 1.9f;
            frequencia = 2;

            numBombas = 0;

            maxBombas = 2;
            tempoDeVidaMax = 5f;
        }

        private void createBomba()
        {
            // numBombas counts live bombs for the spawn cap; Remove lowers it, not the flush.
            numBombas++;

            Vector2 position;
            // Positions are drawn again until none lies within two radii of an existing bomb's
            // center.
            do
            {
                position = new Vector2(random.Next(creationArea.Width) + creationArea.X, random.Next(creationArea.Height) + creationArea.Y);
            } while (HasCollided(position));            

            // Random.Next(2) yields 0 or 1, which maps to Azul or Branco.
            Cores tipo = (Cores)random.Next(2);

            bombas.Add(new Bomba(game, position, tipo == Cores.Branco ? bombaBrancaTexture : bombaAzulTexture,
                                        bombaBrilhanteTexture, bombaExplosaoPequenaTexture, bombaExplosaoGrandeTexture,
                                        tipo, tempoDeVidaMax));

            if (OnBombaCriadaEventHandler != null)
                OnBombaCriadaEventHandler(this, new BombaCriadaArgs(tipo));
        }

        private bool HasCollided(Vector2 position)
        {
            foreach (Bomba b in bombas)
            {
                if (Vector2.Distance(b.Position, position) < 2 * b.Radius)
                    return true;
            }
            return false;
        }

        public void Load()
        {
            bombaAzulTexture = contentManager.Load<Texture2D>(@"BombaAzul");
            bombaBrancaTexture = contentManager.Load<Texture2D>(@"BombaBranca");
            bombaBrilhanteTexture = contentManager.Load<Texture2D>(@"BombaBrilhante");
            bombaExplosaoPequenaTexture = contentManager.Load<Texture2D>(@"BombaExplosaoPequena");
            bombaExplosaoGrandeTexture = contentManager.Load<Texture2D>(@"BombaExplosaoGrande");
        }

        public void Draw()
        {
            foreach (Bomba bomba in bombas)
            {
                bomba.Draw();
            }            
        }

        public void Update(TimeSpan dt)
        {
            tempo += dt.TotalSeconds;

            if (tempo - tempoAnterior > 15)
            {
                AtualizarParametros();
                tempoAnterior = tempo;
            }

            tempoDaFrequencia += (float)dt.TotalSeconds;
            // maxBombas is a float that grows by 0.5, so the integer cap rises by one every second
            // adjustment, i.e. every 30 s.
            if (tempoDaFrequencia > frequencia && numBombas < (int)maxBombas)
            {
                createBomba();
                tempoDaFrequencia = 0;
            }

            foreach (Bomba bomba in bombas)
            {
                bomba.Update(dt);
            }

            // Bombs call Remove from their own Update during the foreach above, and removing there
            // would break the list's enumerator, so removals are queued and applied here.
            remover.Flush();

            bool flag = false;
            int contador = 0;
            // Repeats full pairwise passes until no pair overlaps or 100 passes have run; each hit
            // nudges both bombs apart by 2 ms of movement, so dense clusters can need several
            // passes.
            do
            {
                flag = false;
                contador++;

                for (int i = 0; i < bombas.Count - 1; i++)
                {
                    for (int j = i + 1; j < bombas.Count; j++)
                    {
                        if (CheckColision(bombas.ElementAt(i), bombas.ElementAt(j)))
                            flag = true;                        
                    }
                }
            } while (flag && contador < 100);
        }

        private void AtualizarParametros()
        {
            // Each call moves the value 20% closer to a floor: spawn interval 2 → 1.66 → 1.39
            // toward 0.3 s, lifetime 5 → 4.4 → 3.92 toward 2 s.
            frequencia = (frequencia - 0.3f) * 0.8f + 0.3f;
            maxBombas += 0.5f;
            tempoDeVidaMax = (tempoDeVidaMax - 2) * 0.8f + 2;
        }

        private bool CheckColision(Bomba bomba1, Bomba bomba2)
        {
            // versor points from bomba1 to bomba2; pairs farther apart than the sum of their radii
            // are left alone.
            Vector2 versor = bomba2.Position - bomba1.Position;
            if (versor.Length() > bomba1.Radius + bomba2.Radius)
                return false;

            versor.Normalize();

            Vector2 velocity = bomba1.Velocity;
            if (bomba1.Speed != 0)
            {
                float projecao = velocity.X * versor.X + velocity.Y * versor.Y;
                // -p-|p| is -2p when bomba1 moves toward bomba2 (p > 0) and zero otherwise, so
                // only the approaching part is reversed; e.g. velocity (1,0) with versor (1,0)
                // becomes (-1,0).
                bomba1.Velocity = velocity + (-projecao - Math.Abs(projecao)) * versor;
            }
            else
            {
                // A stopped bomb, such as a dragged one, takes the contact direction as its
                // velocity and the default speed.
                bomba1.Velocity = versor;
                bomba1.Speed = 110;
            }

            velocity = bomba2.Velocity;
            if (bomba2.Speed != 0)
            {
                float projecao = velocity.X * versor.X + velocity.Y * versor.Y;
                // For bomba2 the sign flips: -p+|p| is nonzero only when it moves toward bomba1 (p
                // < 0).
                bomba2.Velocity = velocity + (-projecao + Math.Abs(projecao)) * versor;
            }
            else
            {
                bomba2.Velocity = versor;
                bomba2.Speed = 110;
            }

            // Stepping both by 2 ms pulls them apart, and it also advances their lifetimes and
            // runs the box checks.
            bomba1.Update(new TimeSpan(0, 0, 0, 0, 2));
            bomba2.Update(new TimeSpan(0, 0, 0, 0, 2));

            return true;
        }

        public void CheckColisionBox(Vector2 position, ref Vector2 velocity, float radius)
        {
            // Caixa Azul
            Vector2 versor = new Vector2(position.X / 190, position.Y / 280)
                - new Vector2(0, game.Viewport.Width / 280f);
            
            // versor is the position scaled into an ellipse with semi-axes 190 and 280, centered
            // at (0, viewport width), the same shape CheckIsInsideCaixa uses; a length below 1
            // means the bomb is inside.
            if (versor.Length() < 1)
            {
                float projecao = velocity.X * versor.X + velocity.Y * versor.Y;
                // -p+|p| is zero when the bomb moves away from the center and -2p when it moves
                // toward it, which pushes the bomb back out.
                velocity = velocity + (-projecao + Math.Abs(projecao)) * versor;

            }

            // Caixa Branca
            else
            {
                versor = new Vector2(position.X / 190, position.Y / 280)
                - new Vector2(game.Viewport.Height / 190f, game.Viewport.Width / 280f);

                if (versor.Length() < 1)
                {
                    float projecao = velocity.X * versor.X + velocity.Y * versor.Y;
                    velocity = velocity + (-projecao + Math.Abs(projecao)) * versor;
                }
            }   
            

            // bate nos limites horizontais da janela
            if (position.X < radius)
                velocity.X = Math.Abs(velocity.X);
            else if (position.X > game.Viewport.Height - radius)
                velocity.X = -Math.Abs(velocity.X);

            // bate nos limites verticais da janela
            if (position.Y < creationArea.Y)
                velocity.Y = Math.Abs(velocity.Y);
            else if (position.Y > creationArea.Y + creationArea.Height)
                velocity.Y = -Math.Abs(velocity.Y);
        }

        public Bomba touchedBomba(System.Windows.Point point)
        {
            foreach (Bomba b in bombas)
            {
                // Returns the first bomb whose center lies within one radius of the touch point,
                // or null.
                if (Vector2.Distance(b.Position, new Vector2((float)point.X, (float)point.Y)) < b.Radius)
                    return b;
            }
            return null;
        }

        public void Remove(Bomba bomba)
        {
            remover.AddToRemover(bomba);
            // Lowering the count here frees a spawn slot at once, though the bomb stays in the
            // list until the next Flush.
            numBombas--;
        }

        /// <summary>
        /// Holds the manager's own list instance, so Flush removes from the same list the manager
        /// iterates.
        /// </summary>
        private class Remover
        {
            private List<Bomba> bombasARemover;
            private List<Bomba> bombas;

            public Remover(List<Bomba> bombas)
            {
                this.bombas = bombas;
                this.bombasARemover = new List<Bomba>();
            }

            public void AddToRemover(Bomba bomba)
            {
                bombasARemover.Add(bomba);
            }

            public void Flush()
            {
                foreach (Bomba bomba in bombasARemover)
                {
                    bombas.Remove(bomba);
                }

                bombasARemover.Clear();
                bombasARemover = new List<Bomba>();
            }
        }
    }
}
