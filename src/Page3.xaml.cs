/*
 * Fills the image selector from a startup parameter and shows a selected image in a sized snipping
 * view, using fade-in and fade-out storyboards.
 */
namespace ImageSnipperV2
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public partial class Page3
    {
        public Page3()
        {
            this.InitializeComponent();
        }

        private void imageSelector_Loaded(object sender, RoutedEventArgs e)
        {
            var imagesSources = new List<string>();
            // The attachlist parameter holds image addresses separated by '|'; a missing or empty
            // value leaves the list empty.
            if (App.GetInitParmas.ContainsKey("attachlist") && !string.IsNullOrEmpty(App.GetInitParmas["attachlist"]))
            {
                imagesSources.AddRange(App.GetInitParmas["attachlist"].Split('|'));
            }

            if (imagesSources.Count < 7)
            {
                // The host is the page's own address up to its last slash, so the placeholders
                // load from an Images folder beside it.
                var host = Application.Current.Host.Source.AbsoluteUri.Substring(
                    0,
                    Application.Current.Host.Source.AbsoluteUri.LastIndexOf("/"));

                // The loop runs up to 7 inclusive, so a short list is padded to eight entries; for
                // example, 3 sources get 5 placeholders. A list of 7 or more is left unchanged.
                for (int i = imagesSources.Count; i <= 7; i++)
                {
                    imagesSources.Add(host + "/Images/NoPhoto.jpg");
                }
            }

            this.imageSelector.SetImages(imagesSources);
        }

        private void OnImageSelected(object sender, ImageSelectedEventArgs e)
        {
            this.snipImage.Cursor = Cursors.Hand;
            this.snipCanvasFadeIn.Begin();
            this.snipImage.SetValue(Image.SourceProperty, e.ImageSource);

            // Only the longer side is capped at 500 pixels, and a square image counts as tall. A
            // 1200 by 800 image gets Width 500, while a 300 by 400 image gets Height 300.
            if (((BitmapSource)e.ImageSource).PixelWidth > ((BitmapSource)e.ImageSource).PixelHeight)
            {
                this.snipImage.Width = ((BitmapSource)e.ImageSource).PixelWidth < 500
                                           ? ((BitmapSource)e.ImageSource).PixelWidth
                                           : 500d;
            }
            else
            {
                this.snipImage.Height = ((BitmapSource)e.ImageSource).PixelHeight < 500
                                            ? ((BitmapSource)e.ImageSource).PixelHeight
                                            : 500d;
            }
        }

        private void onExitMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.snipCanvasFadeOut.Begin();
        }
    }
}
