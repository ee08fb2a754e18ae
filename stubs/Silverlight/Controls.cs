// Stands in for the Silverlight runtime (System.Windows.Controls and System.Windows.Shapes): only
// the members the app calls, plain but working.
namespace System.Windows.Controls
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Xml.Linq;

    public class ControlTemplate : DependencyObject
    {
        /// <summary>The template's XAML, built afresh each time the template is applied.</summary>
        internal XElement Root { get; set; }
    }

    public class Control : FrameworkElement
    {
        internal FrameworkElement TemplateRoot { get; private set; }

        public ControlTemplate Template { get; set; }

        /// <summary>Builds the template once, as this control's one child; true when it built.</summary>
        public bool ApplyTemplate()
        {
            if (this.TemplateRoot != null || this.Template == null)
            {
                return false;
            }

            this.TemplateRoot = (FrameworkElement)XamlReader.Load(this.Template.Root, null);
            this.TemplateRoot.Parent = this;
            this.OnApplyTemplate();
            return true;
        }

        protected DependencyObject GetTemplateChild(string childName)
        {
            return this.TemplateRoot?.NameScope.GetValueOrDefault(childName) as DependencyObject;
        }
    }

    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return this.content; }
            // A null value throws here, because the cast result is dereferenced; Silverlight's
            // UserControl accepts null content.
            set { this.content = value; ((FrameworkElement)value).Parent = this; }
        }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly Panel owner;

        internal UIElementCollection(Panel owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            ((FrameworkElement)item).Parent = this.owner;
            // Silverlight throws when the element already has a parent, but this stub just
            // reassigns Parent; removing a child also leaves its Parent set, where Silverlight
            // clears it.
            base.InsertItem(index, item);
        }
    }

    public abstract class Panel : FrameworkElement
    {
        protected Panel()
        {
            this.Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }

        public Brush Background { get; set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), 0.0);

        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), 0.0);

        public static readonly DependencyProperty ZIndexProperty = DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(Canvas), 0);
    }

    public class Image : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(Image), null);

        public ImageSource Source
        {
            get { return (ImageSource)this.GetValue(SourceProperty); }
            set { this.SetValue(SourceProperty, value); }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        public Brush Foreground { get; set; }

        public double FontSize { get; set; }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public class Rectangle : FrameworkElement
    {
        public double RadiusX { get; set; }

        public double RadiusY { get; set; }

        public Brush Fill { get; set; }
    }
}
