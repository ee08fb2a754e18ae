// Stands in for the Silverlight runtime (System.Windows.Media, .Imaging and .Animation): only the
// members the app calls, plain but working; nothing is drawn.
namespace System.Windows.Media
{
    using System.Collections.Generic;
    using System.Windows.Controls;

    public struct Color
    {
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public abstract class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; set; }
    }

    public abstract class Geometry : DependencyObject
    {
    }

    public class EllipseGeometry : Geometry
    {
    }

    public abstract class Transform : DependencyObject
    {
    }

    public class TransformGroup : Transform
    {
        public List<Transform> Children { get; } = new List<Transform>();
    }

    public class ScaleTransform : Transform
    {
    }

    public class RotateTransform : Transform
    {
    }

    public abstract class ImageSource : DependencyObject
    {
    }

    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            return Children(reference).Count;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return Children(reference)[childIndex];
        }

        // A panel's children, a user control's content, a control's applied template root.
        private static IList<UIElement> Children(DependencyObject reference)
        {
            if (reference is Panel panel)
            {
                return panel.Children;
            }

            var child = reference is UserControl userControl ? userControl.Content : (reference as Control)?.TemplateRoot;
            return child != null ? new[] { child } : new UIElement[0];
        }
    }
}

namespace System.Windows.Media.Imaging
{
    using System.IO;
    using System.Net.Http;
    using SkiaSharp;

    public abstract class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }

        public int PixelHeight { get; protected set; }
    }

    public class BitmapImage : BitmapSource
    {
        /// <summary>Reads the picture the address names (file: from disk, else over HTTP) and takes its size.</summary>
        public BitmapImage(Uri uriSource)
        {
            this.UriSource = uriSource;
            byte[] bytes;
            // Reads and decodes at once in the constructor, so a missing file or a failed request
            // throws here; Silverlight's BitmapImage loads later, reports failure through
            // ImageFailed, and keeps pixel sizes at 0 until it opens.
            if (uriSource.IsFile)
            {
                bytes = File.ReadAllBytes(uriSource.LocalPath);
            }
            else
            {
                using (var client = new HttpClient())
                {
                    bytes = client.GetByteArrayAsync(uriSource).Result;
                }
            }

            using (var codec = SKCodec.Create(new MemoryStream(bytes)))
            {
                this.PixelWidth = codec.Info.Width;
                this.PixelHeight = codec.Info.Height;
            }
        }

        public Uri UriSource { get; private set; }
    }
}

namespace System.Windows.Media.Animation
{
    using System.Collections.Generic;

    public class DoubleAnimation : DependencyObject
    {
        public double? From { get; set; }

        public double? To { get; set; }

        public Duration Duration { get; set; }
    }

    public class Storyboard : DependencyObject
    {
        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);

        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(string), typeof(Storyboard), null);

        public List<DoubleAnimation> Children { get; } = new List<DoubleAnimation>();

        /// <summary>Each animation sets its end value at once on its target, found by name beside the storyboard.</summary>
        public void Begin()
        {
            foreach (var animation in this.Children)
            {
                // Nothing runs over time here: From and Duration are ignored and To lands at once.
                // TargetProperty is read as a plain CLR property name, so a path such as
                // (UIElement.Opacity) does not resolve as it does in Silverlight.
                var target = this.NameScope[(string)animation.GetValue(TargetNameProperty)];
                target.GetType().GetProperty((string)animation.GetValue(TargetPropertyProperty)).SetValue(target, animation.To);
            }
        }
    }
}
