/*
 * Wraps a copy of a given Image so it can be dragged with the left mouse button inside a parent
 * Canvas. Each constructor builds a fresh Image and calls Initialize to copy the source and size
 * and attach the mouse handlers. A press brings the image to the top of the z-order and records
 * the starting points, each move shifts it by the pointer's offset, and a release ends the drag. A
 * Tag of "DontMove" disables dragging.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System;

namespace ImageSnipperV2
{
    public class MovableImage
    {
        private Image _image;
        /// <summary>
        /// A value of (-1, -1) means no drag is in progress; MouseMove checks only X against it.
        /// </summary>
        private Point _imageMouseDownPos;
        private double _imageX;
        private double _imageY;

        public MovableImage(Image image)
        {
            _image = new Image();
            _image.RenderTransformOrigin = new Point(0.5, 0.5);
            Initialize(image);
        }

        public MovableImage(Image image, Geometry clipGeometry, double transformOriginX, double transformOriginY)
        {
            _image = new Image();
            _image.RenderTransformOrigin = new Point(transformOriginX, transformOriginY);
            
            // If setting the clip throws, the exception is swallowed and the image is left without
            // a clip.
            try
            {
                _image.Clip = clipGeometry;
            }
            catch { }

            Initialize(image);
        }

        private void Initialize(Image image)
        {
            _imageMouseDownPos = new Point(-1, -1);

            _image.SetValue(Image.SourceProperty, image.GetValue(Image.SourceProperty));
            _image.Width = image.Width;
            _image.Height = image.Height;            
            // Every new image starts at Left 170, Top 10 on its canvas.
            _image.SetValue(Canvas.LeftProperty, 170.0D);
            _image.SetValue(Canvas.TopProperty, 10.0D);
            _image.Cursor = Cursors.Hand;

            // The group's children are in a fixed order: index 0 is the scale and index 1 is the
            // rotation, both identity until changed.
            TransformGroup tfg = new TransformGroup();
            tfg.Children.Add(new ScaleTransform());
            tfg.Children.Add(new RotateTransform());
            _image.RenderTransform = tfg;

            _image.MouseLeftButtonDown += new MouseButtonEventHandler(_image_MouseLeftButtonDown);
            _image.MouseMove += new MouseEventHandler(_image_MouseMove);
            _image.MouseLeftButtonUp += new MouseButtonEventHandler(_image_MouseLeftButtonUp);
        }

        private void _image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (object.Equals(_image.Tag, "DontMove"))
                return;

            // Capturing keeps move and up events arriving when the pointer leaves the image during
            // a fast drag.
            _image.CaptureMouse();

            // The cast requires the parent to be a Canvas, or it throws.
            Canvas parent = (Canvas)_image.Parent;
            int z = Convert.ToInt32(_image.GetValue(Canvas.ZIndexProperty));

            // Each sibling stacked above this image drops one level, then the image takes the top.
            // For example, with z values 0, 1 and 2 and this image at 0, the others become 0 and 1
            // and the image becomes 2.
            for (int i = 0; i < parent.Children.Count; i++)
            {
                int z1 = Convert.ToInt32(parent.Children[i].GetValue(Canvas.ZIndexProperty));
                if (z1 > z)
                {
                    parent.Children[i].SetValue(Canvas.ZIndexProperty, z1 - 1);
                }
            }

            _image.SetValue(Canvas.ZIndexProperty, parent.Children.Count - 1);

            _imageMouseDownPos = e.GetPosition(parent);
            _imageX = Convert.ToDouble(_image.GetValue(Canvas.LeftProperty));
            _imageY = Convert.ToDouble(_image.GetValue(Canvas.TopProperty));
        }

        private void _image_MouseMove(object sender, MouseEventArgs e)
        {
            if (object.Equals(_image.Tag, "DontMove"))
            {
                _image.Cursor = null;
                return;
            }

            _image.Cursor = Cursors.Hand;

            if (_imageMouseDownPos.X != -1)
            {
                Point p = e.GetPosition((Canvas)_image.Parent);
                // The new position is the starting Left plus the pointer's offset. For example,
                // Left 170 with a press at x 200 and the pointer now at 230 gives 200.
                double x = _imageX - _imageMouseDownPos.X + p.X;
                double y = _imageY - _imageMouseDownPos.Y + p.Y;
                _image.SetValue(Canvas.LeftProperty, x);
                _image.SetValue(Canvas.TopProperty, y);
            }
        }

        private void _image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // This resets the drag and releases capture even when the Tag is "DontMove".
            _imageMouseDownPos = new Point(-1, -1);
            _image.ReleaseMouseCapture();
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }
    }
}
