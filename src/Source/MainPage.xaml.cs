using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Bombas.Resources;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace Bombas
{
    public partial class MainPage : PhoneApplicationPage
    {
        private static MainPage instance;

        public MyDataSource myDataSource;

        public static MainPage Instance { get { return instance; } }

        // Constructor
        public MainPage()
        {
            InitializeComponent();

            instance = this;
            myDataSource = new MyDataSource();
            textBlockScore.DataContext = myDataSource; // Esta interligar o TextBox com então a propriedade quando alguem a altara
        }

        // Event handler for the Play Button
        private void PlayButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/GamePage.xaml", UriKind.Relative));
        }
        private void ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/ScoresPage.xaml", UriKind.Relative));
        }
    }
}
