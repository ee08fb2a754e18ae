/*
 * Builds a concrete button whose look comes from a control template parsed when the button is
 * constructed. It then wires the template's named parts to the mouse handlers inherited from
 * ButtonBase. Applying the template inside the constructor runs OnApplyTemplate at once, so the
 * protected part fields are filled before any caller touches Caption. Whenever the root panel
 * changes size, the three rectangles are resized and their corner radii are recomputed.
 */
namespace ImageSnipperV2
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;

    public class Button : ButtonBase
    {
        public Button()
        {
            // The runtime type is passed rather than typeof(Button), so the lookup is keyed on
            // whichever subclass is being constructed.
            var template = ResourceHelper.GetTemplate(this.GetType());
            this.Template = (ControlTemplate)XamlReader.Load(template);
            this.ApplyTemplate();
        }

        public override void OnApplyTemplate()
        {
            this.Part_Root = (Panel)this.GetTemplateChild("Part_Root");
            this.Part_Caption = (TextBlock)this.GetTemplateChild("Part_Caption");
            this.Part_ForegroundRect = (Rectangle)this.GetTemplateChild("Part_ForegroundRect");
            this.Part_BackgroundRect = (Rectangle)this.GetTemplateChild("Part_BackgroundRect");
            this.Part_HighlightRect = (Rectangle)this.GetTemplateChild("Part_HighlightRect");

            this.Part_MouseEnter = (Storyboard)this.GetTemplateChild("Part_MouseEnter");
            this.Part_MouseLeave = (Storyboard)this.GetTemplateChild("Part_MouseLeave");
            this.Part_MouseDown = (Storyboard)this.GetTemplateChild("Part_MouseDown");
            this.Part_MouseUp = (Storyboard)this.GetTemplateChild("Part_MouseUp");

            // The handlers are hooked here because Part_Root exists only once the template has
            // been applied.
            this.Part_Root.SizeChanged += this.Part_Root_SizeChanged;
            this.Part_Root.MouseEnter += this.Part_Root_MouseEnter;
            this.Part_Root.MouseLeave += this.Part_Root_MouseLeave;
            this.Part_Root.MouseLeftButtonDown += this.Part_Root_MouseLeftButtonDown;
            this.Part_Root.MouseLeftButtonUp += this.Part_Root_MouseLeftButtonUp;
        }

        private void Part_Root_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Fixed insets keep the foreground 16 by 12 and the highlight 10 by 8 smaller than the
            // root; a 200 by 40 root gives 184 by 28 and 190 by 32.
            this.Part_ForegroundRect.Width = this.Part_Root.ActualWidth - 16;
            this.Part_ForegroundRect.Height = this.Part_Root.ActualHeight - 12;
            this.Part_HighlightRect.Width = this.Part_Root.ActualWidth - 10;
            this.Part_HighlightRect.Height = this.Part_Root.ActualHeight - 8;

            // A wide root uses half its height for RadiusX and a quarter of its width for RadiusY,
            // so 200 by 40 gives 20 and 50. A tall or square root uses a quarter of its height and
            // half its width, so 40 by 200 gives 50 and 20.
            if (this.Part_Root.ActualWidth > this.Part_Root.ActualHeight)
            {
                this.Part_BackgroundRect.RadiusX =
                    this.Part_ForegroundRect.RadiusX =
                    this.Part_HighlightRect.RadiusX = this.Part_Root.ActualHeight / 2;
                this.Part_BackgroundRect.RadiusY =
                    this.Part_ForegroundRect.RadiusY = this.Part_HighlightRect.RadiusY = this.Part_Root.ActualWidth / 4;
            }
            else
            {
                this.Part_BackgroundRect.RadiusX =
                    this.Part_ForegroundRect.RadiusX = this.Part_HighlightRect.RadiusX = this.Part_Root.ActualHeight / 4;
                this.Part_BackgroundRect.RadiusY =
                    this.Part_ForegroundRect.RadiusY = this.Part_HighlightRect.RadiusY = this.Part_Root.ActualWidth / 2;
            }
        }
    }
}
