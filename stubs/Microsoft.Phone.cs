// Stands in for the Windows Phone SDK: Microsoft.Phone's frame, page and application service.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
    }

    // Shows one page at a time, and keeps the pages left behind for Back.
    public class PhoneApplicationFrame : ContentControl
    {
        private NavigationService navigationService;
        private Stack<PhoneApplicationPage> backStack;

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public PhoneApplicationFrame()
        {
            navigationService = new NavigationService(this);
            backStack = new Stack<PhoneApplicationPage>();
        }

        public bool CanGoBack { get { return backStack.Count > 0; } }

        // Creates the x:Class of the embedded .xaml of that name and shows it.
        public bool Navigate(Uri source)
        {
            Assembly assembly = Application.Current.GetType().Assembly;
            XElement xaml = Application.ReadXaml(assembly, source);
            string className = xaml.Attribute(XName.Get("Class", "http://schemas.microsoft.com/winfx/2006/xaml")).Value;
            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(className));
            if (Content != null)
                backStack.Push((PhoneApplicationPage)Content);
            // Shows the page at once, inside this call, with OnNavigatedFrom, OnNavigatedTo and
            // Navigated all raised before it returns; on the phone, Navigate only starts the
            // navigation, and these come later.
            Show(page);
            return true;
        }

        public void GoBack()
        {
            Show(backStack.Pop());
        }

        private void Show(PhoneApplicationPage page)
        {
            NavigationEventArgs args = new NavigationEventArgs();
            if (Content != null)
                ((PhoneApplicationPage)Content).OnNavigatedFrom(args);
            Content = page;
            page.NavigationService = navigationService;
            page.OnNavigatedTo(args);
            if (Navigated != null)
                Navigated(this, args);
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        /// <summary>
        /// Launching, Closing, Activated and Deactivated are never raised by this stub, while the
        /// phone raises them as the app starts, closes, leaves and returns.
        /// </summary>
        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public PhoneApplicationService()
        {
            Current = this;
        }
    }

    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }
}
