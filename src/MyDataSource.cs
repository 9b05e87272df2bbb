/*
 * Holds the session's scores and the last-score caption shown on the main page. Writing LastScore
 * appends to the list, keeps it ordered highest first, and raises PropertyChanged for LastScoreStr
 * so the bound label refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Bombas
{
    public class MyDataSource : INotifyPropertyChanged
    {
        private string lastScoreStr;
        private List<int> scores;

        public string LastScoreStr
        {
            get
            {
                return lastScoreStr;
            }
            set 
            {
                this.lastScoreStr = value;
                OnPropertyChanged("LastScoreStr");  //Inform the UI
            }
        }

        public int LastScore
        {
            set
            {
                scores.Add(value);
                // Sort followed by Reverse gives descending order: adding 7 to [9, 3] yields [9,
                // 7, 3].
                scores.Sort();
                scores.Reverse();
                LastScoreStr = "Your last score: " + value;
            }
        }

        public List<int> Scores { get { return scores; } }

        public MyDataSource()
        {
            lastScoreStr = "Your last score: 0";
            this.scores = new List<int>();
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Raising is skipped when no handler has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
