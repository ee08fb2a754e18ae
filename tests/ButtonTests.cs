/*
 * Drives both button kinds through their visual tree without a window: it finds template parts by
 * name, raises mouse events on them and checks rectangle sizes, corner radii, opacities and Click
 * counts. Each test builds a fresh button, so no state passes between tests.
 */
namespace ImageSnipperV2.Tests
{
    using System;
    using System.Threading;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Xunit;

    public class ButtonTests
    {
        /// <summary>
        /// The root Panel is the button's first visual child; the tests raise enter, leave, press
        /// and release on it.
        /// </summary>
        private static Panel RootOf(ButtonBase button)
        {
            return (Panel)VisualTreeHelper.GetChild(button, 0);
        }

        /// <summary>
        /// Each size is given both ways round: 100 by 40 gives a foreground of 84 by 28 and a
        /// highlight of 90 by 32, and swapping width and height swaps the expected radii from 20
        /// and 25 to 25 and 20, for both button kinds.
        /// </summary>
        [Theory]
        [InlineData(typeof(Button), 100, 40, 20, 25)]
        [InlineData(typeof(Button), 40, 100, 25, 20)]
        [InlineData(typeof(RepeatButton), 100, 40, 20, 25)]
        [InlineData(typeof(RepeatButton), 40, 100, 25, 20)]
        public void RectanglesFollowTheSize(Type type, double width, double height, double radiusX, double radiusY)
        {
            var button = (ButtonBase)Activator.CreateInstance(type);
            button.Width = width;
            button.Height = height;

            var foreground = Tree.Named<Rectangle>(button, "Part_ForegroundRect");
            var highlight = Tree.Named<Rectangle>(button, "Part_HighlightRect");
            Assert.Equal(new[] { width - 16, height - 12, width - 10, height - 8 }, new[] { foreground.Width, foreground.Height, highlight.Width, highlight.Height });
            // All three rectangles, background included, must carry the same radii.
            foreach (var name in new[] { "Part_BackgroundRect", "Part_ForegroundRect", "Part_HighlightRect" })
            {
                var rectangle = Tree.Named<Rectangle>(button, name);
                Assert.Equal(radiusX, rectangle.RadiusX);
                Assert.Equal(radiusY, rectangle.RadiusY);
            }
        }

        [Fact]
        public void ButtonShowsItsCaptionAnimatesAndClicksOnRelease()
        {
            var button = new Button { Width = 100, Height = 40 };
            button.Caption = "Snip";
            var clicks = 0;
            button.Click += (sender, e) => clicks++;
            var root = RootOf(button);
            var highlight = Tree.Named<Rectangle>(button, "Part_HighlightRect");
            var foreground = Tree.Named<Rectangle>(button, "Part_ForegroundRect");
            Assert.Equal("Snip", Tree.Named<TextBlock>(button, "Part_Caption").Text);

            // Hover shows the highlight at half opacity, and pressing dims the foreground to 0.6
            // but must not click yet.
            root.RaiseMouseEnter();
            Assert.Equal(0.5, highlight.Opacity);
            root.RaiseMouseLeftButtonDown(new System.Windows.Point());
            Assert.Equal(0.6, foreground.Opacity);
            Assert.Equal(0, clicks);

            // A release over the caption goes up to the root.
            Tree.Named<TextBlock>(button, "Part_Caption").RaiseMouseLeftButtonUp(new System.Windows.Point());
            // Release restores full opacity and fires exactly one Click; leaving hides the
            // highlight again.
            Assert.Equal(1, foreground.Opacity);
            Assert.Equal(1, clicks);
            root.RaiseMouseLeave();
            Assert.Equal(0, highlight.Opacity);
        }

        [Fact]
        public void RepeatButtonClicksWhileHeldOnly()
        {
            // With a 50 ms interval, more than one click while held shows the button repeats
            // rather than clicking once.
            var button = new RepeatButton { Interval = 50 };
            var clicks = 0;
            button.Click += (sender, e) => Interlocked.Increment(ref clicks);
            var root = RootOf(button);

            root.RaiseMouseLeftButtonDown(new System.Windows.Point());
            // The ticks run on pool threads, which may come late on a busy machine.
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref clicks) > 1, 5000));

            // The count is read right after release; the following 200 ms, four intervals, must
            // add no click.
            root.RaiseMouseLeftButtonUp(new System.Windows.Point());
            var afterRelease = Volatile.Read(ref clicks);
            Thread.Sleep(200);
            Assert.Equal(afterRelease, Volatile.Read(ref clicks));
        }
    }
}
