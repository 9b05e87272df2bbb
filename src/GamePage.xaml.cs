/*
 * Hosts the game on a phone page. On navigation it turns on shared XNA graphics, loads content,
 * builds the boxes, bomb manager, player and background, hooks touch input and starts a fixed-rate
 * timer whose Update and Draw events drive everything. Touch lets the player grab a bomb, drag it
 * and drop it, and a drop inside a box's ellipse raises OnBombaNaCaixaEventHandler, which every
 * bomb receives. A tutorial image shows until the first touch, and nothing updates while it is up.
 * The layout uses viewport height as the horizontal extent and viewport width as the vertical one.
 */
using Microsoft.Phone.Controls;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Windows.Input;

using System;

using Bombas.Classes;

namespace Bombas
{
    public partial class GamePage : PhoneApplicationPage
    {
        public delegate void BombaExplodedEventHandler(object source, BombaExplodedArgs args);
        public delegate void BombaNaCaixaEventHandler(object source, BombaNaCaixaArgs args);
        public event BombaNaCaixaEventHandler OnBombaNaCaixaEventHandler;
        public event BombaExplodedEventHandler OnBombaExplodedEventHandler;
        
        private ContentManager contentManager;

        private GameTimer timer;
        private SpriteBatch spriteBatch;
        private Viewport viewport;

        private Caixa caixaAzul;
        private Caixa caixaBranca;
        private BombasManager bombasManager;

        private Texture2D caixaAzulTexture;
        private Texture2D caixaBrancaTexture;

        private Texture2D tutorialTexture;

        private Bomba selectedBomba;

        private Player player;

        private Background background;

        private TouchFrameEventHandler touchHandler;

        private bool ehTutorial;

        // Constructor
        public GamePage()
        {
            InitializeComponent();

            contentManager = (System.Windows.Application.Current as App).Content;

            // The viewport is read once here, and all later layout uses this copy.
            viewport = SharedGraphicsDeviceManager.Current.GraphicsDevice.Viewport;

            timer = new GameTimer();
            // UpdateInterval = 30 FPS
            timer.UpdateInterval = TimeSpan.FromTicks(333333); 
            timer.Update += OnUpdate;
            timer.Draw += OnDraw;
        }

        // Quando todos ja estao carregados
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Sharing mode lets XNA draw on this page, and OnNavigatedFrom switches it off again.
            SharedGraphicsDeviceManager.Current.GraphicsDevice.SetSharingMode(true);
            spriteBatch = new SpriteBatch(SharedGraphicsDeviceManager.Current.GraphicsDevice);

            touchHandler = new TouchFrameEventHandler(Touch_FrameReported);
            Touch.FrameReported += touchHandler;

            // BombasManager reads SpriteBatch and ContentManager from this page in its
            // constructor, so it must be created after spriteBatch.
            bombasManager = new BombasManager(this);

            caixaAzulTexture = contentManager.Load<Texture2D>(@"Deck 1");
            caixaBrancaTexture = contentManager.Load<Texture2D>(@"Deck 1 verde");

            // The blue box sits at the left edge and the white box at the right, both centered on
            // the vertical extent.
            caixaAzul = new Caixa(this, 0, viewport.Width / 2 - caixaAzulTexture.Height / 2, BombasManager.Cores.Azul);
            caixaBranca = new Caixa(this, viewport.Height - caixaBrancaTexture.Width, viewport.Width / 2 - caixaBrancaTexture.Height / 2, BombasManager.Cores.Branco);

            selectedBomba = null;

            bombasManager.Load();
            caixaAzul.Load(caixaAzulTexture, contentManager.Load<Texture2D>(@"Deck 2"), contentManager.Load<Texture2D>(@"Cannon"));
            caixaBranca.Load(caixaBrancaTexture, contentManager.Load<Texture2D>(@"Deck 2 verde"), contentManager.Load<Texture2D>(@"Cannon 2"));

            // The spawn area spans the gap between the two boxes and the full vertical extent, so
            // it needs the box textures loaded and bombasManager.Load done first.
            bombasManager.CreationArea = new Rectangle(caixaAzul.Textura.Width, 0, viewport.Height - caixaAzul.Textura.Width - caixaBranca.Textura.Width, viewport.Width);

            player = new Player(this);
            player.Load(contentManager.Load<Texture2D>("Vida"), contentManager.Load<Texture2D>("VidaVazia"),
                        contentManager.Load<Texture2D>("Bomba Cinza"), contentManager.Load<Texture2D>("Game OVER"),
                        contentManager.Load<SpriteFont>("pontuacao"));

            background = new Background(this);
            background.Load();

            tutorialTexture = contentManager.Load<Texture2D>("Tutorial");

            ehTutorial = true;

            timer.Start();

            base.OnNavigatedTo(e);
        }

        private void Touch_FrameReported(object sender, TouchFrameEventArgs e)
        {
            if (player.Perdeu)
                return;

            TouchPointCollection touchPoints = e.GetTouchPoints(gameScreen);

            foreach (TouchPoint touch in touchPoints)
            {
                
                switch (touch.Action)
                {
                    case TouchAction.Down:

                        // The first Down only closes the tutorial; bombs can be grabbed from the
                        // next touch on.
                        if (ehTutorial)
                            ehTutorial = false;

                        else
                        {
                            selectedBomba = bombasManager.touchedBomba(touch.Position);
                            // Drag sets the bomb's speed to zero so it stays under the finger.
                            if (selectedBomba != null)
                                selectedBomba.Drag();
                        }
                        break;

                    case TouchAction.Move:
                        // The bomb's center follows the finger while its lifetime keeps running,
                        // so it can explode while held.
                        if (selectedBomba != null)
                            selectedBomba.Position = Vector(touch.Position);
                        break;

                    case TouchAction.Up:

                        // Dropping tests the released bomb against both boxes; a null selection
                        // returns early.
                        CheckIsInsideCaixa(selectedBomba);
                        selectedBomba = null;
                        break;

                }
            }
        }

        private void CheckIsInsideCaixa(Bomba selectedBomba)
        {
            if (selectedBomba == null)
                return;

            float x = selectedBomba.Position.X;
            float y = selectedBomba.Position.Y;

            float rx = 190, ry = 280;
            
            // Inside-ellipse test with semi-axes 190 by 280 centered at (0, viewport width); e.g.
            // a bomb at (95, viewport width - 140) gives 0.25 + 0.25 = 0.5, so it counts as inside
            // the blue box.
            if (Math.Pow(x / rx, 2) + Math.Pow((y - viewport.Width) / ry, 2) < 1)
            {
                if (OnBombaNaCaixaEventHandler != null)
                    OnBombaNaCaixaEventHandler(this, new BombaNaCaixaArgs(caixaAzul, selectedBomba));
            }

            else if (Math.Pow((x - viewport.Height) / rx, 2) + Math.Pow((y - viewport.Width) / ry, 2) < 1)
            {
                // Reached only when the blue test failed; this ellipse is centered at (viewport
                // height, viewport width).
                if (OnBombaNaCaixaEventHandler != null)
                    OnBombaNaCaixaEventHandler(this, new BombaNaCaixaArgs(caixaBranca, selectedBomba));
            }
        }
            
        /// <summary>
        /// A bomb calls this when its explosion finishes, and the call is passed on to
        /// OnBombaExplodedEventHandler subscribers.
        /// </summary>
        public void fireOnBombaExploded(Bomba bomba)
        {
            if (OnBombaExplodedEventHandler != null)
                OnBombaExplodedEventHandler(this, new BombaExplodedArgs(bomba));
        }

        private Vector2 Vector(System.Windows.Point point)
        {
            return new Vector2((float)point.X, (float)point.Y);
        }

        public SpriteBatch SpriteBatch { get { return spriteBatch; } }

        public ContentManager ContentManager { get { return contentManager; } }

        public BombasManager BombasManager { get { return bombasManager; } }

        public Viewport Viewport { get { return viewport; } }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            timer.Stop();

            SharedGraphicsDeviceManager.Current.GraphicsDevice.SetSharingMode(false);

            // Unhooks the same handler instance stored in OnNavigatedTo.
            Touch.FrameReported -= touchHandler;

            base.OnNavigatedFrom(e);
        }

        private void OnUpdate(object sender, GameTimerEventArgs e)
        {
            if (!ehTutorial)
            {
                // Every step gets the fixed UpdateInterval rather than any elapsed time from e.
                bombasManager.Update(timer.UpdateInterval);

                background.Update(timer.UpdateInterval);

                caixaAzul.Update(timer.UpdateInterval);
                caixaBranca.Update(timer.UpdateInterval);

                player.Update(timer.UpdateInterval);
            }
        }

        private void OnDraw(object sender, GameTimerEventArgs e)
        {
            SharedGraphicsDeviceManager.Current.GraphicsDevice.Clear(Color.CornflowerBlue);

            // One batch covers the whole frame; Bomba.Draw ends and restarts it for its glow,
            // which works only because it opens a default batch again before returning.
            spriteBatch.Begin();

            background.Draw();

            caixaAzul.Draw();
            caixaBranca.Draw();
            bombasManager.Draw();      

            player.Draw(caixaAzulTexture.Width);

            // The tutorial image is drawn last so it sits on top, centered and raised 15 pixels.
            if (ehTutorial)
                spriteBatch.Draw(tutorialTexture,
                                 new Vector2(viewport.Height / 2 - tutorialTexture.Width / 2,
                                             viewport.Width / 2 - tutorialTexture.Height / 2 - 15), Color.White);        
            
            spriteBatch.End();
        }
    }
}
