// What the phone's build generates from GamePage.xaml: InitializeComponent and the named fields that the code uses.
using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace Bombas
{
    public partial class GamePage
    {
        internal PhoneApplicationPage gameScreen;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/Bombas;component/GamePage.xaml", UriKind.Relative));
            gameScreen = (PhoneApplicationPage)FindName("gameScreen");
        }
    }
}
