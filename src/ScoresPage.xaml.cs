/*
 * Builds the ranked list once, in the constructor, by adding one TextBlock per entry of the main
 * page's descending Scores list; scores recorded after the page is built do not appear until a new
 * page is created.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace Bombas
{
    public partial class ScoresPage : PhoneApplicationPage
    {

        public ScoresPage()
        {
            InitializeComponent();

            int i = 0;
            foreach (int score in MainPage.Instance.myDataSource.Scores)
            {
                TextBlock scoreTextBlock = new TextBlock();
                scoreTextBlock.Text = (i+1) + "°) " + score;
                scoreTextBlock.Height = 40;
                scoreTextBlock.FontSize = 26;
                scoreTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                // Rows are 40 pixels apart starting at 40; the third score (i = 2) gets a top
                // margin of 120 and the label "3°) ".
                scoreTextBlock.Margin = new Thickness(70, 40 * (i++) + 40, 0, 0);

                ContentPanel.Children.Add(scoreTextBlock);
            }
        }
    }
}
