// Stands in for the Silverlight runtime (System.Windows.Input): only the members the app calls.
namespace System.Windows.Input
{
    using System.Windows.Controls;

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
        private readonly Point position;

        internal MouseEventArgs(Point position)
        {
            this.position = position;
        }

        /// <summary>The pointer's root point less the Canvas.Left and Top of the element and its parents.</summary>
        public Point GetPosition(UIElement relativeTo)
        {
            var point = this.position;
            for (var element = relativeTo; element != null; element = ((FrameworkElement)element).Parent as UIElement)
            {
                point.X -= (double)element.GetValue(Canvas.LeftProperty);
                point.Y -= (double)element.GetValue(Canvas.TopProperty);
            }

            return point;
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point position)
            : base(position)
        {
        }
    }

    public sealed class Cursor
    {
    }

    public static class Cursors
    {
        public static Cursor Hand { get; } = new Cursor();
    }
}
