// Stands in for the Silverlight runtime (System.Windows): only the members the app calls, plain but
// working. Members marked "the plug-in's part" are what the browser plug-in does in Silverlight.
namespace System.Windows
{
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Xml.Linq;

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public class StartupEventArgs : EventArgs
    {
        internal StartupEventArgs(IDictionary<string, string> initParams)
        {
            this.InitParams = initParams;
        }

        public IDictionary<string, string> InitParams { get; private set; }
    }

    public struct Point
    {
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan)
        {
            this.TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TemplatePartAttribute : Attribute
    {
        public string Name { get; set; }

        public Type Type { get; set; }
    }

    public class DependencyProperty
    {
        private DependencyProperty(Type propertyType, object defaultValue)
        {
            this.PropertyType = propertyType;
            this.DefaultValue = defaultValue;
        }

        internal Type PropertyType { get; private set; }

        internal object DefaultValue { get; private set; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, object defaultValue)
        {
            return new DependencyProperty(propertyType, defaultValue);
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, object defaultValue)
        {
            return new DependencyProperty(propertyType, defaultValue);
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>The x:Name scope of the XAML load that made this object.</summary>
        internal Dictionary<string, object> NameScope { get; set; }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return this.values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            // Stores any value with no type check and no change callback; Silverlight rejects a
            // value of the wrong type.
            this.values[dp] = value;
        }
    }

    public class UIElement : DependencyObject
    {
        private static UIElement captured;

        public UIElement()
        {
            this.Opacity = 1;
        }

        public event MouseEventHandler MouseEnter;

        public event MouseEventHandler MouseLeave;

        public event MouseEventHandler MouseMove;

        public event MouseButtonEventHandler MouseLeftButtonDown;

        public event MouseButtonEventHandler MouseLeftButtonUp;

        public double Opacity { get; set; }

        public Transform RenderTransform { get; set; }

        public Point RenderTransformOrigin { get; set; }

        public Geometry Clip { get; set; }

        public bool CaptureMouse()
        {
            // Always succeeds here, and capture lasts until ReleaseMouseCapture; Silverlight
            // grants capture only while the left button is down, returns false otherwise, and
            // drops capture when the button comes up.
            captured = this;
            return true;
        }

        public void ReleaseMouseCapture()
        {
            if (captured == this)
            {
                captured = null;
            }
        }

        /// <summary>The plug-in's part: the pointer enters this element.</summary>
        public void RaiseMouseEnter()
        {
            this.MouseEnter?.Invoke(this, new MouseEventArgs(new Point()));
        }

        /// <summary>The plug-in's part: the pointer leaves this element.</summary>
        public void RaiseMouseLeave()
        {
            this.MouseLeave?.Invoke(this, new MouseEventArgs(new Point()));
        }

        /// <summary>The plug-in's part: the left button goes down over this element at a root point.</summary>
        public void RaiseMouseLeftButtonDown(Point position)
        {
            var args = new MouseButtonEventArgs(position);
            this.Bubble(e => e.MouseLeftButtonDown?.Invoke(e, args));
        }

        /// <summary>The plug-in's part: the pointer moves over this element to a root point.</summary>
        public void RaiseMouseMove(Point position)
        {
            var args = new MouseEventArgs(position);
            this.Bubble(e => e.MouseMove?.Invoke(e, args));
        }

        /// <summary>The plug-in's part: the left button comes up over this element at a root point.</summary>
        public void RaiseMouseLeftButtonUp(Point position)
        {
            var args = new MouseButtonEventArgs(position);
            this.Bubble(e => e.MouseLeftButtonUp?.Invoke(e, args));
        }

        // The element holding the capture gets the event instead; it then goes up through the parents.
        private void Bubble(Action<UIElement> raise)
        {
            // Every ancestor gets the event: there is no Handled flag, so bubbling can't be
            // stopped here as it can in Silverlight.
            for (var element = captured ?? this; element != null; element = ((FrameworkElement)element).Parent as UIElement)
            {
                raise(element);
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        private double width = double.NaN;
        private double height = double.NaN;

        public event RoutedEventHandler Loaded;

        public event SizeChangedEventHandler SizeChanged;

        /// <summary>The x:Name given in XAML.</summary>
        public string Name { get; internal set; }

        public double Width
        {
            get { return this.width; }
            // SizeChanged fires on every set, at once and even when the value is unchanged;
            // Silverlight raises it after layout, and only when the actual size changes.
            set { this.width = value; this.OnSizeChanged(); }
        }

        public double Height
        {
            get { return this.height; }
            set { this.height = value; this.OnSizeChanged(); }
        }

        /// <summary>The set width, else the parent's: an unsized element follows its parent.</summary>
        public double ActualWidth
        {
            // The parent's width is borrowed here, so an unsized Image inside a 400-wide Canvas
            // reports 400; Silverlight derives the actual size from layout.
            get { return double.IsNaN(this.width) ? (this.Parent as FrameworkElement)?.ActualWidth ?? 0 : this.width; }
        }

        public double ActualHeight
        {
            get { return double.IsNaN(this.height) ? (this.Parent as FrameworkElement)?.ActualHeight ?? 0 : this.height; }
        }

        public object Tag { get; set; }

        public Cursor Cursor { get; set; }

        public DependencyObject Parent { get; internal set; }

        public List<object> Resources { get; } = new List<object>();

        public object FindName(string name)
        {
            return this.NameScope?.GetValueOrDefault(name);
        }

        public virtual void OnApplyTemplate()
        {
        }

        internal void RaiseLoaded()
        {
            this.Loaded?.Invoke(this, new RoutedEventArgs());
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(this); i++)
            {
                ((FrameworkElement)VisualTreeHelper.GetChild(this, i)).RaiseLoaded();
            }
        }

        private void OnSizeChanged()
        {
            this.SizeChanged?.Invoke(this, new SizeChangedEventArgs());
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(this); i++)
            {
                var child = (FrameworkElement)VisualTreeHelper.GetChild(this, i);
                if (double.IsNaN(child.width) || double.IsNaN(child.height))
                {
                    child.OnSizeChanged();
                }
            }
        }
    }

    public class SilverlightHost
    {
        /// <summary>The address of the app's package; the plug-in's part sets it.</summary>
        public Uri Source { get; set; }
    }

    public class Application
    {
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
            this.Host = new SilverlightHost();
        }

        public event StartupEventHandler Startup;

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; private set; }

        /// <summary>Setting it shows the tree and raises Loaded on each of its elements.</summary>
        public UIElement RootVisual
        {
            get { return this.rootVisual; }
            set { this.rootVisual = value; ((FrameworkElement)value).RaiseLoaded(); }
        }

        /// <summary>Loads "/Assembly;component/Path", an embedded XAML resource, into the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                XamlReader.Load(XElement.Load(stream), component);
            }
        }

        /// <summary>The plug-in's part: starts the app with the object tag's initParams.</summary>
        public void RaiseStartup(IDictionary<string, string> initParams)
        {
            this.Startup?.Invoke(this, new StartupEventArgs(initParams));
        }
    }
}
