using System.Windows;
using System.Windows.Controls;

namespace ImageSnipperV2
{
    /// <summary>
    /// Signature for handlers notified when an image is picked.
    /// </summary>
    public delegate void ImageSelectedEventHandler(object sender, ImageSelectedEventArgs e);
}
