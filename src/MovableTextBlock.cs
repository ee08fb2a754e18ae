/*
 * Wraps a TextBlock so it can be dragged around its parent Canvas with the left mouse button. A
 * press captures the mouse, raises the block to the top of the canvas stacking order, and records
 * both the pointer and block positions. Each move then offsets the block by how far the pointer
 * has travelled since the press, and release ends the drag. The Tag string acts as the switch: the
 * value "DontMove" disables both dragging and the hand cursor.
 */
namespace ImageSnipperV2
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public class MovableTextBlock
    {
        private TextBlock _textBlock;

        private Point _textBlockMouseDownPos;

        private double _textBlockX;

        private double _textBlockY;

        public MovableTextBlock(string text, Color foregroundColor, double fontSize)
        {
            // An X of -1 marks that no drag is in progress, and MouseMove checks this before
            // moving the block.
            this._textBlockMouseDownPos = new Point(-1, -1);
            this._textBlock = new TextBlock();
            this._textBlock.Text = text;
            this._textBlock.Foreground = new SolidColorBrush(foregroundColor);
            this._textBlock.FontSize = fontSize;
            this._textBlock.SetValue(Canvas.LeftProperty, 200.0D);
            this._textBlock.SetValue(Canvas.TopProperty, 150.0D);
            this._textBlock.Cursor = Cursors.Hand;
            this._textBlock.Tag = "CanMove";
            this._textBlock.MouseLeftButtonDown += this._textBlock_MouseLeftButtonDown;
            this._textBlock.MouseMove += this._textBlock_MouseMove;
            this._textBlock.MouseLeftButtonUp += this._textBlock_MouseLeftButtonUp;
        }

        private void _textBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!object.Equals(this._textBlock.Tag, "DontMove"))
            {
                this._textBlock.CaptureMouse();

                // The parent must be a Canvas, because this cast and the Canvas attached
                // properties below depend on it.
                var canvas = (Canvas)this._textBlock.Parent;

                var textBlockZIndex = (int)this._textBlock.GetValue(Canvas.ZIndexProperty);
                // Every child stacked above the block drops one level and the block takes Count -
                // 1. With z-indexes 0, 1 and 2 and the block at 0, the others become 0 and 1 and
                // the block becomes 2.
                for (var i = 0; i < canvas.Children.Count; i++)
                {
                    var element = canvas.Children[i];
                    var zindex = (int)element.GetValue(Canvas.ZIndexProperty);
                    if (zindex > textBlockZIndex)
                    {
                        element.SetValue(Canvas.ZIndexProperty, zindex - 1);
                    }
                }

                this._textBlock.SetValue(Canvas.ZIndexProperty, canvas.Children.Count - 1);

                this._textBlockMouseDownPos = e.GetPosition(canvas);
                this._textBlockX = (double)this._textBlock.GetValue(Canvas.LeftProperty);
                this._textBlockY = (double)this._textBlock.GetValue(Canvas.TopProperty);
            }
        }

        private void _textBlock_MouseMove(object sender, MouseEventArgs e)
        {
            if (object.Equals(this._textBlock.Tag, "DontMove"))
            {
                this._textBlock.Cursor = null;
            }
            else
            {
                this._textBlock.Cursor = Cursors.Hand;

                // The new position is the start position plus the pointer's travel. A block
                // starting at Left 200, pressed at X 250 and now at X 270, moves to Left 220.
                if (this._textBlockMouseDownPos.X != -1)
                {
                    var pos = e.GetPosition((Canvas)this._textBlock.Parent);

                    var x = this._textBlockX - this._textBlockMouseDownPos.X + pos.X;
                    var y = this._textBlockY - this._textBlockMouseDownPos.Y + pos.Y;
                    this._textBlock.SetValue(Canvas.LeftProperty, x);
                    this._textBlock.SetValue(Canvas.TopProperty, y);
                }
            }
        }

        private void _textBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Resetting the sentinel stops later moves from dragging. This runs even when the
            // block is marked DontMove.
            this._textBlockMouseDownPos = new Point(-1, -1);
            this._textBlock.ReleaseMouseCapture();
        }

        public TextBlock TextBlock
        {
            get
            {
                return this._textBlock;
            }
            set
            {
                this._textBlock = value;
            }
        }
    }
}
