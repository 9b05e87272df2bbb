/*
 * Main menu page that publishes itself through the static Instance, so Player and ScoresPage can
 * reach its single MyDataSource. The score caption is bound to that source, and the two buttons
 * navigate to the game page and the scores page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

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

            // Each construction replaces Instance and creates a fresh MyDataSource, so scores kept
            // by an earlier instance are not carried over.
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
