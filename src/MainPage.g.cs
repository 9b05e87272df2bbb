// What the phone's build generates from MainPage.xaml: InitializeComponent and the named fields that the code uses.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Bombas
{
    public partial class MainPage
    {
        internal TextBlock textBlockScore;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/Bombas;component/MainPage.xaml", UriKind.Relative));
            textBlockScore = (TextBlock)FindName("textBlockScore");
        }
    }
}
