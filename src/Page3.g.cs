namespace ImageSnipperV2
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    /// <summary>
    /// What the build generates from Page3.xaml: a field for each x:Name, and InitializeComponent.
    /// </summary>
    public partial class Page3 : UserControl
    {
        internal Canvas LayoutRoot;
        internal Storyboard snipCanvasFadeIn;
        internal Storyboard snipCanvasFadeOut;
        internal ImageSelector imageSelector;
        internal ScaleTransform snipCanvasScale;
        internal Image snipImage;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ImageSnipperV2;component/Page3.xaml", UriKind.Relative));
            this.LayoutRoot = (Canvas)this.FindName("LayoutRoot");
            this.snipCanvasFadeIn = (Storyboard)this.FindName("snipCanvasFadeIn");
            this.snipCanvasFadeOut = (Storyboard)this.FindName("snipCanvasFadeOut");
            this.imageSelector = (ImageSelector)this.FindName("imageSelector");
            this.snipCanvasScale = (ScaleTransform)this.FindName("snipCanvasScale");
            this.snipImage = (Image)this.FindName("snipImage");
        }
    }
}
