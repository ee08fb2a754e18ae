// The tests share the pointer capture and Application.Current, as one page does.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ImageSnipperV2.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using SkiaSharp;

    internal static class Tree
    {
        /// <summary>
        /// Walks the visual tree depth first, each child before its own descendants; a child that
        /// is not a FrameworkElement throws InvalidCastException at the cast.
        /// </summary>
        public static IEnumerable<FrameworkElement> Descendants(DependencyObject element)
        {
            return Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(element))
                .Select(i => (FrameworkElement)VisualTreeHelper.GetChild(element, i))
                .SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        public static T Named<T>(DependencyObject root, string name)
            where T : FrameworkElement
        {
            // Single throws when no element or more than one carries the name, so a missing or
            // duplicated part fails the test.
            return (T)Descendants(root).Single(e => e.Name == name);
        }

        /// <summary>
        /// A press then a release at (0, 0), both raised on the same element.
        /// </summary>
        public static void Click(UIElement element)
        {
            element.RaiseMouseLeftButtonDown(new Point());
            element.RaiseMouseLeftButtonUp(new Point());
        }

        /// <summary>Writes a blank picture of the given size and returns its file URI.</summary>
        public static string Picture(string name, int width, int height)
        {
            // A new GUID in front of the name keeps repeated calls with one name in separate
            // files.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + name);
            // A name ending in .png is encoded as PNG, any other as JPEG, at quality 80.
            using (var bitmap = new SKBitmap(width, height))
            using (var data = bitmap.Encode(name.EndsWith(".png") ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, 80))
            {
                File.WriteAllBytes(path, data.ToArray());
            }

            // The tests compare this AbsoluteUri form against an image's UriSource.
            return new Uri(path).AbsoluteUri;
        }
    }
}
