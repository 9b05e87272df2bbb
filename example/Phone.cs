// Does the phone's part for Bombas: creates App, opens the menu, passes the user's actions to the pages and the
// phone's time to XNA, and shows the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bombas.Example
{
    public static class Phone
    {
        public static App Start()
        {
            App app = new App();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            return app;
        }

        // One action: "click <button's text>", "back", "down x y", "move x y", "up x y" or "wait <seconds>".
        // False when Back leaves the app.
        public static bool Act(App app, string action)
        {
            string[] words = action.Split(' ');
            switch (words[0])
            {
                case "click":
                    string text = action.Substring(6);
                    Elements((UIElement)app.RootFrame.Content).OfType<Button>().First(b => (string)b.Content == text).Press();
                    break;
                case "back":
                    if (!app.RootFrame.CanGoBack)
                        return false;
                    app.RootFrame.GoBack();
                    break;
                case "wait":
                    // The phone runs 30 frames a second.
                    for (int i = 0; i < Math.Round(30 * Number(words[1])); i++)
                        GameTimer.RunFrame();
                    break;
                default:
                    TouchAction touch = (TouchAction)Enum.Parse(typeof(TouchAction), words[0], true);
                    Touch.Report(touch, Number(words[1]), Number(words[2]));
                    break;
            }
            return true;
        }

        // The page's texts and buttons in order, or, while XNA draws, its last frame.
        public static List<string> Screen(App app)
        {
            GraphicsDevice device = SharedGraphicsDeviceManager.Current.GraphicsDevice;
            if (device.SharingMode)
                return device.Frame.Select(d => d.ToString()).ToList();
            return Elements((UIElement)app.RootFrame.Content)
                   .Select(e => e is TextBlock ? ((TextBlock)e).Text : e is Button ? "[" + ((Button)e).Content + "]" : null)
                   .Where(line => !string.IsNullOrEmpty(line)).ToList();
        }

        private static IEnumerable<UIElement> Elements(UIElement element)
        {
            yield return element;
            IEnumerable<UIElement> children = element is Panel ? ((Panel)element).Children
                                            : element is UserControl ? new[] { ((UserControl)element).Content } : new UIElement[0];
            foreach (UIElement child in children)
                foreach (UIElement inner in Elements(child))
                    yield return inner;
        }

        private static double Number(string word)
        {
            return double.Parse(word, CultureInfo.InvariantCulture);
        }

        private static void Show(App app)
        {
            Console.WriteLine("== " + app.RootFrame.Content.GetType().Name);
            foreach (string line in Screen(app))
                Console.WriteLine(line);
        }

        public static void Main()
        {
            App app = Start();
            Show(app);
            string action;
            while ((action = Console.ReadLine()) != null && Act(app, action.Trim()))
                Show(app);
        }
    }
}
