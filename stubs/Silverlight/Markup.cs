// Stands in for the Silverlight runtime (System.Windows.Markup): the XAML reader that
// XamlReader.Load, Application.LoadComponent and ControlTemplate share; only what the app's XAML uses.
namespace System.Windows.Markup
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml.Linq;

    public static class XamlReader
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XName NameAttribute = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml") + "Name";

        public static object Load(string xaml)
        {
            return Load(XElement.Parse(xaml), null);
        }

        /// <summary>
        /// Builds the tree that the element describes, with a namescope of its own. A component, when
        /// given, stands for the root element and gets its events.
        /// </summary>
        internal static object Load(XElement root, object component)
        {
            return Build(root, component, new Dictionary<string, object>(), component);
        }

        private static object Build(XElement element, object instance, Dictionary<string, object> scope, object component)
        {
            var target = instance ?? Activator.CreateInstance(TypeOf(element.Name));
            ((DependencyObject)target).NameScope = scope;
            if (target is ControlTemplate template)
            {
                template.Root = element.Elements().Single();
                return template;
            }

            var type = target.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var name = attribute.Name.LocalName;
                if (attribute.Name == NameAttribute)
                {
                    scope[attribute.Value] = target;
                    if (target is FrameworkElement frameworkElement)
                    {
                        frameworkElement.Name = attribute.Value;
                    }
                }
                else if (attribute.Name.Namespace != XNamespace.None)
                {
                    // Attributes in any other namespace, x:Key among them, are skipped here;
                    // Silverlight acts on them.
                    continue;
                }
                else if (name.Contains('.'))
                {
                    // Owner.Property: an attached property.
                    var parts = name.Split('.');
                    var field = TypeOf(element.GetDefaultNamespace() + parts[0]).GetField(parts[1] + "Property");
                    var property = (DependencyProperty)field.GetValue(null);
                    ((DependencyObject)target).SetValue(property, Convert(property.PropertyType, attribute.Value));
                }
                else if (type.GetEvent(name) is EventInfo eventInfo)
                {
                    var handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, handler));
                }
                else
                {
                    var property = type.GetProperty(name);
                    // An attribute that names no property ends in a NullReferenceException here,
                    // where Silverlight raises XamlParseException.
                    property.SetValue(target, Convert(property.PropertyType, attribute.Value));
                }
            }

            // Child elements go to Children or Content; Owner.Property elements to that property.
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                var property = dot > 0 ? type.GetProperty(child.Name.LocalName.Substring(dot + 1)) : type.GetProperty("Children") ?? type.GetProperty("Content");
                foreach (var value in (dot > 0 ? child.Elements() : new[] { child }).Select(e => Build(e, null, scope, component)))
                {
                    if (property.GetValue(target) is IList list)
                    {
                        list.Add(value);
                    }
                    else
                    {
                        property.SetValue(target, value);
                    }
                }
            }

            return target;
        }

        // The presentation namespace names the stand-in's types; clr-namespace:N names N's types.
        private static Type TypeOf(XName name)
        {
            if (name.NamespaceName == Presentation)
            {
                return typeof(XamlReader).Assembly.GetExportedTypes().First(t => t.Name == name.LocalName);
            }

            var clrNamespace = name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0];
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(clrNamespace + "." + name.LocalName)).First(t => t != null);
        }

        private static object Convert(Type type, string text)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(Point))
            {
                var xy = text.Split(',');
                return new Point(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture));
            }

            if (type == typeof(Duration))
            {
                // Only TimeSpan text is taken here; Silverlight also accepts Automatic and
                // Forever, which make TimeSpan.Parse throw in this stub.
                return new Duration(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
            }

            if (type == typeof(Brush))
            {
                // #AARRGGBB, or a colour's name.
                var color = text.StartsWith("#")
                    ? System.Drawing.Color.FromArgb(int.Parse(text.Substring(1), NumberStyles.HexNumber))
                    : System.Drawing.Color.FromName(text);
                // A six-digit #RRGGBB comes out with alpha 0, which is fully transparent, where
                // Silverlight makes it opaque; an unknown colour name gives transparent black here
                // instead of Silverlight's parse error.
                return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            }

            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
