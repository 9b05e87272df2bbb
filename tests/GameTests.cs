/*
 * Drives the game page through Phone's text actions and checks what XNA drew on its last frame, by
 * asset names, texts and rectangles. The constructor starts the app, clicks Play and lets three
 * frames run, so every test begins on the game page with the tutorial shown. The helpers tap at
 * 400,240, drag a bomb into a deck corner, and wait frame by frame until an asset appears. Time
 * passes only through "wait" actions at 30 frames a second, so each timing below is a count of
 * frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bombas.Classes;
using Bombas.Example;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Bombas.Tests
{
    public class GameTests : IDisposable
    {
        private App app;

        public GameTests()
        {
            app = Phone.Start();
            Phone.Act(app, "click Play");
            Phone.Act(app, "wait 0.1");
        }

        // Leaves the game page, whose timer and touch handler would go on into the next test.
        public void Dispose()
        {
            while (app.RootFrame.CanGoBack)
                Phone.Act(app, "back");
        }

        /// <summary>
        /// Fetched again on each access, so an assertion made after a wait reads the device's
        /// current Frame.
        /// </summary>
        private List<Drawn> Frame { get { return SharedGraphicsDeviceManager.Current.GraphicsDevice.Frame; } }

        private List<string> Assets { get { return Frame.Select(d => d.Asset).ToList(); } }

        private Drawn[] Bombs()
        {
            // Only blue and white bombs count, so an empty result means no coloured bomb is drawn,
            // even if burst or grey bomb pictures are.
            return Frame.Where(d => d.Asset == "BombaAzul" || d.Asset == "BombaBranca").ToArray();
        }

        private void Tap()
        {
            Phone.Act(app, "down 400 240");
            Phone.Act(app, "up 400 240");
        }

        // Waits until a frame draws that asset, for at most that many seconds.
        private bool WaitFor(string asset, double seconds)
        {
            // Each step is "wait 0.034", which rounds to one frame (30 × 0.034 = 1.02), so
            // WaitFor(asset, 6) checks up to 180 frames.
            for (int i = 0; i < 30 * seconds && !Assets.Contains(asset); i++)
                Phone.Act(app, "wait 0.034");
            return Assets.Contains(asset);
        }

        // Drags a bomb, by its drawn rectangle, into the lower corner of the deck of that colour.
        private void Drag(Drawn bomba, bool azul)
        {
            // Presses 30 pixels inside the top-left corner of the drawn rectangle, so the press
            // falls within the bomb's picture.
            Phone.Act(app, "down " + (bomba.Bounds.X + 30) + " " + (bomba.Bounds.Y + 30));
            // Blue bombs go to the left corner at x 40 and white ones to the right corner at x
            // 760; the move comes before the up so the drag is handled as a move.
            string corner = azul ? " 40 440" : " 760 440";
            Phone.Act(app, "move" + corner);
            Phone.Act(app, "up" + corner);
        }

        [Fact]
        public void PlayShowsTheGameAndWaitsForTheFirstTap()
        {
            // SharingMode means XNA is drawing, which is also what makes Screen report the frame
            // instead of the page's controls.
            Assert.True(SharedGraphicsDeviceManager.Current.GraphicsDevice.SharingMode);
            foreach (string asset in new[] { "Onda 1", "Onda 2", "Onda 3", "Deck 1", "Cannon", "Deck 1 verde", "Cannon 2", "Bomba Cinza", "Tutorial" })
                Assert.Contains(asset, Assets);
            Assert.Equal(6, Assets.Count(a => a == "Vida"));
            Assert.Contains(Frame, d => d.Text == "0");

            // Three seconds (90 frames) without a tap bring no bomb; a tap clears the tutorial,
            // and within 0.2 s (6 frames) one bomb appears.
            Phone.Act(app, "wait 3");
            Assert.Empty(Bombs());

            Tap();
            Phone.Act(app, "wait 0.2");
            Assert.DoesNotContain("Tutorial", Assets);
            Assert.Single(Bombs());
            Assert.Contains("BombaBrilhante", Assets);
        }

        [Fact]
        public void ABombDraggedIntoItsOwnDeckScoresAndIntoTheOtherBursts()
        {
            Tap();
            Phone.Act(app, "wait 0.2");
            Drawn bomba = Bombs().Single();
            Drag(bomba, bomba.Asset == "BombaAzul");
            Phone.Act(app, "wait 0.1");
            Assert.Contains(Frame, d => d.Text == "1");
            Assert.Empty(Bombs());

            // 2.1 s (63 frames) later the next bomb is out; dropped into the wrong deck, it
            // empties one life and leaves the score at 1.
            Phone.Act(app, "wait 2.1");
            bomba = Bombs().Single();
            Drag(bomba, bomba.Asset != "BombaAzul");
            Phone.Act(app, "wait 1");
            Assert.Equal(1, Assets.Count(a => a == "VidaVazia"));
            Assert.Contains(Frame, d => d.Text == "1");
        }

        [Fact]
        public void AnUntouchedBombBurstsAtTheEndOfItsLifeAndTheScreenEdgesTurnBombsBack()
        {
            Tap();
            // The small burst shows before any life is lost; the big burst and the empty life
            // follow within a second each.
            Assert.True(WaitFor("BombaExplosaoPequena", 6));
            Assert.DoesNotContain("VidaVazia", Assets);
            Assert.True(WaitFor("BombaExplosaoGrande", 1));
            Assert.True(WaitFor("VidaVazia", 1));

            // A burst bomb that is updated again before it leaves the list, as a collision does, bursts only once.
            BombasManager bombasManager = ((GamePage)app.RootFrame.Content).BombasManager;
            Assert.True(WaitFor("BombaExplosaoGrande", 6));
            Drawn burst = Frame.First(d => d.Asset == "BombaExplosaoGrande");
            Bomba bomba = bombasManager.touchedBomba(new System.Windows.Point(burst.Bounds.X + 50, burst.Bounds.Y + 50));
            bomba.Update(TimeSpan.FromSeconds(1));
            bomba.Update(TimeSpan.FromSeconds(1));
            Phone.Act(app, "wait 0.1");
            // The earlier burst already emptied one life, so a count of 2 means the two Update
            // calls together emptied only one more.
            Assert.Equal(2, Assets.Count(a => a == "VidaVazia"));

            Vector2 velocity = new Vector2(1, 0);
            // At x 500 the velocity is kept; at x 780 the same call turns a positive X velocity
            // negative.
            bombasManager.CheckColisionBox(new Vector2(500, 100), ref velocity, 27);
            Assert.Equal(1, velocity.X);
            bombasManager.CheckColisionBox(new Vector2(780, 100), ref velocity, 27);
            Assert.Equal(-1, velocity.X);
        }

        [Fact]
        public void GameOverReturnsToTheMenuThreeSecondsLaterAndRecordsTheScore()
        {
            Tap();
            Assert.True(WaitFor("Game OVER", 60));
            // The page is still the game at 2.8 s and the menu by 3.1 s after the game-over frame.
            Phone.Act(app, "wait 2.8");
            Assert.IsType<GamePage>(app.RootFrame.Content);

            Phone.Act(app, "wait 0.3");
            Assert.IsType<MainPage>(app.RootFrame.Content);
            Assert.Contains("Your last score: 0", Phone.Screen(app));
            Phone.Act(app, "click Scores");
            Assert.Contains("1°) 0", Phone.Screen(app));
        }
    }
}
