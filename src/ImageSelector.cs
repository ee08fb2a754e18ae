/*
 * Lays out one 60 by 45 Image per address on a Canvas, each 65 units right of the one before, and
 * turns a left-button release on any of them into ImageSelected, which carries that image's
 * Source.
 */
namespace ImageSnipperV2
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Shows the pictures side by side and raises ImageSelected when one is clicked.
    /// </summary>
    public class ImageSelector : UserControl
    {
        private readonly Canvas canvas = new Canvas();

        public ImageSelector()
        {
            this.Content = this.canvas;
        }

        public event ImageSelectedEventHandler ImageSelected;

        public void SetImages(List<string> imageSources)
        {
            this.canvas.Children.Clear();
            foreach (var imageSource in imageSources)
            {
                var image = new Image { Source = new BitmapImage(new Uri(imageSource)), Width = 60, Height = 45 };
                // Left comes from the child count before the add, so the third picture (count 2)
                // sits at 130; the Clear above makes every call start again at 0.
                image.SetValue(Canvas.LeftProperty, 65.0D * this.canvas.Children.Count);
                image.MouseLeftButtonUp += this.Image_MouseLeftButtonUp;
                this.canvas.Children.Add(image);
            }
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.ImageSelected != null)
            {
                this.ImageSelected(this, new ImageSelectedEventArgs(((Image)sender).Source));
            }
        }
    }
}
