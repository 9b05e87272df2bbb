// What the phone's build generates from App.xaml: InitializeComponent.
using System;
using System.Windows;

namespace Bombas
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/Bombas;component/App.xaml", UriKind.Relative));
        }
    }
}
