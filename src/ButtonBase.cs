/*
 * Holds the behaviour shared by the templated buttons: fields for the named template parts, a
 * Click event, and mouse handlers that each start one storyboard. This class never assigns the
 * part fields or attaches the handlers itself. A derived class must do both, as Button does in
 * OnApplyTemplate, before any handler or Caption is used.
 */
namespace ImageSnipperV2
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;

    [TemplatePart(Name = "Part_ForegroundRect", Type = typeof(Rectangle))]
    [TemplatePart(Name = "Part_HighlightRect", Type = typeof(Rectangle))]
    [TemplatePart(Name = "Part_BackgroundRect", Type = typeof(Rectangle))]
    [TemplatePart(Name = "Part_MouseLeave", Type = typeof(Storyboard))]
    [TemplatePart(Name = "Part_MouseDown", Type = typeof(Storyboard))]
    [TemplatePart(Name = "Part_MouseUp", Type = typeof(Storyboard))]
    [TemplatePart(Name = "Part_MouseEnter", Type = typeof(Storyboard))]
    [TemplatePart(Name = "Part_Root", Type = typeof(Panel))]
    [TemplatePart(Name = "Part_Caption", Type = typeof(TextBlock))]
    public abstract class ButtonBase : Control
    {
        public event EventHandler Click;

        /// <summary>
        /// The null check covers the case with no subscribers. Handlers receive this control as
        /// sender and an empty EventArgs.
        /// </summary>
        protected void OnClick()
        {
            if (this.Click != null)
            {
                this.Click(this, new EventArgs());
            }
        }

        #region Members

        protected Storyboard Part_MouseEnter;
        protected Storyboard Part_MouseDown;
        protected Storyboard Part_MouseLeave;
        protected Storyboard Part_MouseUp;

        protected Rectangle Part_ForegroundRect;
        protected Rectangle Part_BackgroundRect;
        protected Rectangle Part_HighlightRect;

        protected Panel Part_Root;
        protected TextBlock Part_Caption;

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes the caption TextBlock directly, so it works only after Part_Caption is
        /// assigned. It is a plain property, not a dependency property.
        /// </summary>
        public string Caption
        {
            get
            {
                return this.Part_Caption.Text;
            }

            set
            {
                this.Part_Caption.Text = value;
            }
        }

        #endregion

        #region Event Handlers

        protected virtual void Part_Root_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Part_MouseEnter.Begin();
        }

        protected virtual void Part_Root_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Part_MouseLeave.Begin();
        }

        protected virtual void Part_Root_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Part_MouseDown.Begin();
        }

        /// <summary>
        /// Click fires on each left-button release over Part_Root, after the release storyboard
        /// starts. The press does not have to have begun on this control.
        /// </summary>
        protected virtual void Part_Root_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Part_MouseUp.Begin();

            this.OnClick();
        }

        #endregion
    }
}
