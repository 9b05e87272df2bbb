// Stands in for the Windows Phone SDK: Silverlight's System.Windows, with the XAML loader behind LoadComponent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; private set; }

        /// <summary>
        /// Never raised by this stub, so an exception in a page's handler reaches the caller of
        /// Phone.Act instead.
        /// </summary>
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
            ApplicationLifetimeObjects = new List<object>();
            Host = new SilverlightHost();
        }

        // Builds the embedded .xaml onto the component: elements, names, properties, events, bindings and children.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Dictionary<string, object> names = new Dictionary<string, object>();
            Build(component, ReadXaml(component.GetType().Assembly, resourceLocator), component, names);
            if (component is FrameworkElement)
                ((FrameworkElement)component).names = names;
        }

        // The .xaml files are embedded under their bare file names.
        internal static XElement ReadXaml(Assembly assembly, Uri uri)
        {
            using (Stream stream = assembly.GetManifestResourceStream(Path.GetFileName(uri.OriginalString)))
                return XElement.Load(stream);
        }

        private static void Build(object target, XElement element, object component, Dictionary<string, object> names)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                EventInfo evento = target.GetType().GetEvent(name);
                PropertyInfo property = target.GetType().GetProperty(name);
                if (attribute.IsNamespaceDeclaration || name == "Class")
                    continue;
                // An attribute that matches no event or property falls through and is skipped,
                // where Silverlight's XAML parser throws.
                if (name == "Name")
                    names[attribute.Value] = target;
                else if (evento != null)
                    evento.AddEventHandler(target, Delegate.CreateDelegate(evento.EventHandlerType, component, attribute.Value));
                else if (attribute.Value.StartsWith("{Binding "))
                    ((FrameworkElement)target).Bind(property, attribute.Value.Substring(9).TrimEnd('}').Trim());
                else if (property != null)
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    // A property element, such as Application.ApplicationLifetimeObjects: its items join that list.
                    PropertyInfo property = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1));
                    if (property != null)
                        foreach (XElement item in child.Elements())
                            ((IList)property.GetValue(target)).Add(Create(item, component, names));
                }
                else if (target is Panel)
                    ((Panel)target).Children.Add((UIElement)Create(child, component, names));
                else
                    target.GetType().GetProperty("Content").SetValue(target, Create(child, component, names));
            }
        }

        private static object Create(XElement element, object component, Dictionary<string, object> names)
        {
            string space = element.Name.NamespaceName;
            string typeName = (space.StartsWith("clr-namespace:") ? space.Substring(14).Split(';')[0] : "System.Windows.Controls")
                              + "." + element.Name.LocalName;
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
            object created = Activator.CreateInstance(type);
            Build(created, element, component, names);
            return created;
        }

        private static object Convert(string value, Type type)
        {
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(Thickness))
            {
                // Only four comma-separated numbers work here, while Silverlight also takes one
                // value for all sides, or two for left-right and top-bottom.
                double[] n = value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Thickness(n[0], n[1], n[2], n[3]);
            }
            return type == typeof(object) ? value : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; private set; }

        public SilverlightHost()
        {
            Settings = new Settings();
        }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> names = new Dictionary<string, object>();
        private List<KeyValuePair<PropertyInfo, string>> bindings = new List<KeyValuePair<PropertyInfo, string>>();
        private object dataContext;

        public double Height { get; set; }

        public Thickness Margin { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        // The bindings of this element follow it, and its changes.
        public object DataContext
        {
            get { return dataContext; }
            set
            {
                // Only this element's own bindings follow its DataContext, and its children don't
                // inherit it, where Silverlight passes DataContext down to elements that have none
                // of their own.
                if (dataContext is INotifyPropertyChanged)
                    ((INotifyPropertyChanged)dataContext).PropertyChanged -= Refresh;
                dataContext = value;
                if (dataContext is INotifyPropertyChanged)
                    ((INotifyPropertyChanged)dataContext).PropertyChanged += Refresh;
                Refresh(this, null);
            }
        }

        public object FindName(string name)
        {
            object found;
            names.TryGetValue(name, out found);
            return found;
        }

        internal void Bind(PropertyInfo property, string path)
        {
            bindings.Add(new KeyValuePair<PropertyInfo, string>(property, path));
            Refresh(this, null);
        }

        private void Refresh(object sender, PropertyChangedEventArgs e)
        {
            if (dataContext == null)
                return;
            foreach (KeyValuePair<PropertyInfo, string> binding in bindings)
                binding.Key.SetValue(this, dataContext.GetType().GetProperty(binding.Value).GetValue(dataContext));
        }
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public struct Point
    {
        public double X, Y;

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
}
