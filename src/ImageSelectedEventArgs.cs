/*
 * Defines the delegate and event data used to report a picked image, carrying its ImageSource to
 * handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ImageSnipperV2
{
    public delegate void ImageSelectedEventHandler(object sender, ImageSelectedEventArgs e);

    /// <summary>
    /// Carries the picked image's source.
    /// </summary>
    public class ImageSelectedEventArgs : EventArgs
    {
        public ImageSelectedEventArgs(ImageSource imageSource)
        {
            this.ImageSource = imageSource;
        }

        /// <summary>
        /// Set only through the constructor, so each instance keeps the source it was created with.
        /// </summary>
        public ImageSource ImageSource { get; private set; }
    }
}
