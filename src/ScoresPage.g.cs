// What the phone's build generates from ScoresPage.xaml: InitializeComponent and the named fields that the code uses.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Bombas
{
    public partial class ScoresPage
    {
        internal Grid ContentPanel;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/Bombas;component/ScoresPage.xaml", UriKind.Relative));
            ContentPanel = (Grid)FindName("ContentPanel");
        }
    }
}
