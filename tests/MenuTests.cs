/*
 * Checks the menu and scores pages through Screen's list of texts and bracketed button captions,
 * App's service wiring, and the argument checks of AppServiceProvider. Each test starts its own
 * App.
 */
using System;
using Bombas.Example;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

// The tests share the stand-in's static state (Application.Current, MainPage.Instance, the started timers).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bombas.Tests
{
    public class MenuTests
    {
        private App app;

        public MenuTests()
        {
            app = Phone.Start();
        }

        [Fact]
        public void LaunchShowsTheMenuWithTheLastScore()
        {
            // The root visual is the frame itself, and the graphics service App registers is the
            // shared device manager.
            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.Same(SharedGraphicsDeviceManager.Current, app.Services.GetService(typeof(IGraphicsDeviceService)));
            Assert.Equal(new[] { "BOMBAS", "menu", "[Play]", "[Scores]", "Your last score: 0" }, Phone.Screen(app));
        }

        [Fact]
        public void ScoresListsEveryScoreBestFirstAndBackReturnsToTheMenu()
        {
            // Each LastScore set records a score: the scores page lists 7, 5, 3 best first, while
            // the menu shows the last set, 5.
            foreach (int score in new[] { 3, 7, 5 })
                MainPage.Instance.myDataSource.LastScore = score;

            Phone.Act(app, "click Scores");
            Assert.Equal(new[] { "BOMBAS", "scores", "1°) 7", "2°) 5", "3°) 3" }, Phone.Screen(app));

            Assert.True(Phone.Act(app, "back"));
            Assert.Contains("Your last score: 5", Phone.Screen(app));
            // With the menu as the first page there is nothing to go back to, so Act reports that
            // Back leaves the app.
            Assert.False(Phone.Act(app, "back"));
        }

        [Fact]
        public void ServicesRefuseANullTypeANullServiceAndAServiceOfAnotherType()
        {
            AppServiceProvider services = new AppServiceProvider();
            Assert.Throws<ArgumentNullException>(() => services.AddService(null, "service"));
            Assert.Throws<ArgumentNullException>(() => services.AddService(typeof(string), null));
            // A service that is not of the given type is refused with ArgumentException rather
            // than ArgumentNullException.
            Assert.Throws<ArgumentException>(() => services.AddService(typeof(IGraphicsDeviceService), "service"));
        }
    }
}
