/*
 * Checks the movable wrappers around Image and TextBlock: each exposes its element, which the test
 * puts on a Canvas, drags by raising press, move and release on it directly, and then reads back
 * Canvas.Left, Canvas.Top and ZIndex. The drag helper also moves once after release, so an element
 * that keeps following the pointer ends in the wrong place.
 */
namespace ImageSnipperV2.Tests
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Xunit;

    public class MovableTests
    {
        // Puts the element on a Canvas beside two children at ZIndex 1 and 2; returns those two.
        private static UIElement[] OnCanvas(UIElement element)
        {
            var canvas = new Canvas();
            var others = new UIElement[] { new Image(), new Image() };
            others[0].SetValue(Canvas.ZIndexProperty, 1);
            others[1].SetValue(Canvas.ZIndexProperty, 2);
            canvas.Children.Add(others[0]);
            canvas.Children.Add(others[1]);
            // The element is added last, at the default ZIndex of 0, so raising it must lift it
            // above both others.
            canvas.Children.Add(element);
            return others;
        }

        private static double[] Place(UIElement element)
        {
            return new[] { (double)element.GetValue(Canvas.LeftProperty), (double)element.GetValue(Canvas.TopProperty) };
        }

        // Presses at (x, y), moves by (dx, dy), releases, then moves again.
        private static void Drag(UIElement element, double x, double y, double dx, double dy)
        {
            element.RaiseMouseLeftButtonDown(new Point(x, y));
            element.RaiseMouseMove(new Point(x + dx, y + dy));
            element.RaiseMouseLeftButtonUp(new Point(x + dx, y + dy));
            // This move comes after release and must not shift the element; each expected place
            // counts only one (dx, dy).
            element.RaiseMouseMove(new Point(x + 2 * dx, y + 2 * dy));
        }

        /// <summary>
        /// A dragged element ends at ZIndex 2, the top value, while the two others each drop by
        /// one, from 1 and 2 to 0 and 1.
        /// </summary>
        private static void AssertRaised(UIElement element, UIElement[] others)
        {
            Assert.Equal(2, element.GetValue(Canvas.ZIndexProperty));
            Assert.Equal(0, others[0].GetValue(Canvas.ZIndexProperty));
            Assert.Equal(1, others[1].GetValue(Canvas.ZIndexProperty));
        }

        [Fact]
        public void ImageCopiesAndDrags()
        {
            var original = new Image { Source = new BitmapImage(new Uri(Tree.Picture("m.jpg", 80, 60))), Width = 80, Height = 60 };
            var image = new MovableImage(original).Image;
            var others = OnCanvas(image);
            Assert.Same(original.Source, image.Source);
            // The copy keeps the original's 80 by 60 size and starts at Left 170, Top 10.
            Assert.Equal(new double[] { 80, 60, 170, 10 }, new[] { image.Width, image.Height }.Concat(Place(image)));

            // Pressing at (200, 20) and moving by (30, 40) shifts the image from (170, 10) to
            // (200, 50).
            Drag(image, 200, 20, 30, 40);
            Assert.Equal(new double[] { 200, 50 }, Place(image));
            AssertRaised(image, others);
        }

        [Fact]
        public void TextBlockDrags()
        {
            var textBlock = new MovableTextBlock("Caption", Color.FromArgb(255, 0, 0, 0), 14).TextBlock;
            var others = OnCanvas(textBlock);
            // A text block starts at (200, 150); a 40 by 40 drag takes it to (240, 190).
            Assert.Equal(new double[] { 200, 150 }, Place(textBlock));

            Drag(textBlock, 210, 160, 40, 40);
            Assert.Equal(new double[] { 240, 190 }, Place(textBlock));
            AssertRaised(textBlock, others);
        }

        [Fact]
        public void DontMovePinsAClippedImage()
        {
            var clip = new EllipseGeometry();
            var image = new MovableImage(new Image(), clip, 0, 0).Image;
            // The Tag is set after construction, before any drag, and that is enough to pin the
            // image.
            image.Tag = "DontMove";
            OnCanvas(image);
            // The given clip is kept as the same instance.
            Assert.Same(clip, image.Clip);

            Drag(image, 180, 20, 30, 40);
            // The image stays at its start place and its ZIndex stays at the default 0, so it is
            // neither moved nor raised.
            Assert.Equal(new double[] { 170, 10 }, Place(image));
            Assert.Equal(0, image.GetValue(Canvas.ZIndexProperty));
        }
    }
}
