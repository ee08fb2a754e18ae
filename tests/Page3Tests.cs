/*
 * Starts the whole application with chosen start-up parameters and checks the picture strip it
 * builds and the large preview. The attachlist parameter is a '|'-separated list of file URIs;
 * each entry becomes one Image in the single ImageSelector, and a two-entry or empty list is
 * filled up to eight with placeholder pictures. Clicking a strip picture shows it in the image
 * named snipImage, and clicking that preview hides it.
 */
namespace ImageSnipperV2.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using Xunit;

    public class Page3Tests
    {
        /// <summary>
        /// Each call makes a new App whose host source is this assembly's file, raises Startup with
        /// the given parameters and returns every Image under the selector in visual-tree order.
        /// </summary>
        private static List<Image> Start(Dictionary<string, string> initParams)
        {
            var app = new App();
            app.Host.Source = new Uri(typeof(App).Assembly.Location);
            app.RaiseStartup(initParams);
            var selector = Tree.Descendants(app.RootVisual).OfType<ImageSelector>().Single();
            return Tree.Descendants(selector).OfType<Image>().ToList();
        }

        private static string SourceOf(Image image)
        {
            return ((BitmapImage)image.Source).UriSource.AbsoluteUri;
        }

        [Fact]
        public void StartsViewsAndClosesPictures()
        {
            var wide = Tree.Picture("a.jpg", 1000, 600);
            var tall = Tree.Picture("b.png", 300, 400);
            // Two pictures, 1000 by 600 and 300 by 400, are listed, so the other six slots must
            // hold the placeholder.
            var images = Start(new Dictionary<string, string> { { "attachlist", wide + "|" + tall } });

            Assert.Equal(8, images.Count);
            Assert.Equal(wide, SourceOf(images[0]));
            Assert.Equal(tall, SourceOf(images[1]));
            Assert.All(images.Skip(2), image => Assert.EndsWith("/Images/NoPhoto.jpg", SourceOf(image)));

            var snipImage = Tree.Named<Image>(Application.Current.RootVisual, "snipImage");
            Tree.Click(images[0]);
            Assert.Same(images[0].Source, snipImage.Source);
            // The wide picture is shown 500 wide at full opacity; the tall one later shows 400
            // high.
            Assert.Equal(500, snipImage.Width);
            Assert.Equal(1, snipImage.Opacity);

            // Clicking the preview hides it by opacity, and a later strip click shows it again.
            Tree.Click(snipImage);
            Assert.Equal(0, snipImage.Opacity);

            Tree.Click(images[1]);
            Assert.Equal(400, snipImage.Height);
            Assert.Equal(1, snipImage.Opacity);
        }

        [Fact]
        public void PadsOnlyShortLists()
        {
            // A missing attachlist and an empty one both give eight placeholders.
            foreach (var initParams in new[] { new Dictionary<string, string>(), new Dictionary<string, string> { { "attachlist", string.Empty } } })
            {
                var placeholders = Start(initParams);
                Assert.Equal(8, placeholders.Count);
                Assert.All(placeholders, image => Assert.EndsWith("/Images/NoPhoto.jpg", SourceOf(image)));
            }

            // Seven entries, all the same file, give exactly seven images and no placeholder.
            var seven = string.Join("|", Enumerable.Repeat(Tree.Picture("c.jpg", 20, 10), 7));
            var images = Start(new Dictionary<string, string> { { "attachlist", seven } });
            Assert.Equal(7, images.Count);
            Assert.DoesNotContain(images, image => SourceOf(image).EndsWith("NoPhoto.jpg"));
        }
    }
}
