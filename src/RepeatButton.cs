/*
 * Implements a button that keeps firing its click while the left mouse button is held on it. The
 * constructor loads the control template from a XAML string and creates a timer. OnApplyTemplate
 * looks up the named template parts and attaches size and mouse handlers to the root panel. A
 * press restarts the timer and sets a held flag, and each tick calls OnClick only while that flag
 * is set. A release clears the flag and stops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Shapes;
using System.Windows.Input;

namespace ImageSnipperV2
{
    public class RepeatButton : ButtonBase
    {
        private DispatcherTimer _timer;
        private bool _isMouseDown = false;
        public RepeatButton()
        {
            string template = ResourceHelper.GetTemplate(this.GetType());
            this.Template = (ControlTemplate)XamlReader.Load(template);
            this.ApplyTemplate();
            _timer = new DispatcherTimer();
            _timer.Tick += new EventHandler(Timer_Tick);
            _timer.Interval = TimeSpan.FromMilliseconds(2000);
            // The timer runs from construction with a 2000 ms interval, but its ticks do nothing
            // until a press sets the held flag.
            _timer.Start();
        }

        public int Interval
        {
            // Any fractional milliseconds are cut off by the int cast.
            get { return (int)_timer.Interval.TotalMilliseconds; }
            set { _timer.Interval = TimeSpan.FromMilliseconds(value); }
        }

        public override void OnApplyTemplate()
        {
            // The template must contain a Panel named Part_Root, or the handler attachments below
            // throw; a part of the wrong type makes its cast throw.
            Part_Root = (Panel)GetTemplateChild("Part_Root");
            Part_ForegroundRect = (Rectangle)GetTemplateChild("Part_ForegroundRect");
            Part_Caption = (TextBlock)GetTemplateChild("Part_Caption");
            Part_BackgroundRect = (Rectangle)GetTemplateChild("Part_BackgroundRect");
            Part_HighlightRect = (Rectangle)GetTemplateChild("Part_HighlightRect");
            Part_MouseEnter = (Storyboard)GetTemplateChild("Part_MouseEnter");
            Part_MouseLeave = (Storyboard)GetTemplateChild("Part_MouseLeave");
            Part_MouseDown = (Storyboard)GetTemplateChild("Part_MouseDown");
            Part_MouseUp = (Storyboard)GetTemplateChild("Part_MouseUp");
            Part_Root.SizeChanged += new SizeChangedEventHandler(Part_Root_SizeChanged);
            Part_Root.MouseEnter += new MouseEventHandler(Part_Root_MouseEnter);
            Part_Root.MouseLeave += new MouseEventHandler(Part_Root_MouseLeave);
            Part_Root.MouseLeftButtonDown += new MouseButtonEventHandler(Part_Root_MouseLeftButtonDown);
            Part_Root.MouseLeftButtonUp += new MouseButtonEventHandler(Part_Root_MouseLeftButtonUp);
        }

        private void Part_Root_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The inner rectangles are inset from the root. For example, a 100 by 40 root gives an
            // 84 by 28 foreground and a 90 by 32 highlight.
            Part_ForegroundRect.Width = this.Part_Root.ActualWidth - 16;
            Part_ForegroundRect.Height = Part_Root.ActualHeight - 12;
            Part_HighlightRect.Width = Part_Root.ActualWidth - 10;
            Part_HighlightRect.Height = Part_Root.ActualHeight - 8;

            // For that 100 by 40 root, the corner radii become 20 in X and 25 in Y. For a 40 by
            // 100 root, the else branch gives 25 in X and 20 in Y.
            if (Part_Root.ActualWidth > Part_Root.ActualHeight)
            {
                Part_BackgroundRect.RadiusX = Part_ForegroundRect.RadiusX = Part_HighlightRect.RadiusX = Part_Root.ActualHeight / 2;
                Part_BackgroundRect.RadiusY = Part_ForegroundRect.RadiusY = Part_HighlightRect.RadiusY = Part_Root.ActualWidth / 4;
            }
            else
            {
                Part_BackgroundRect.RadiusX = Part_ForegroundRect.RadiusX = Part_HighlightRect.RadiusX = Part_Root.ActualHeight / 4;
                Part_BackgroundRect.RadiusY = Part_ForegroundRect.RadiusY = Part_HighlightRect.RadiusY = Part_Root.ActualWidth / 2;
            }
        }
        protected override void Part_Root_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {            
            base.Part_Root_MouseLeftButtonDown(sender, e);
            // Capturing the mouse keeps the release event on the root even if the pointer moves
            // off the button while it is held.
            Part_Root.CaptureMouse();
            _isMouseDown = true;
            // Restarting the timer makes the first repeat come one full interval after the press;
            // the idle timer is stopped first, as Start alone may not reset a running timer.
            _timer.Stop();
            _timer.Start();
        }
        protected override void Part_Root_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {            
            base.Part_Root_MouseLeftButtonUp(sender, e);
            Part_Root.ReleaseMouseCapture();
            _isMouseDown = false;
            // Stopping here means no further ticks arrive until the next press restarts the timer.
            _timer.Stop();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (_isMouseDown)
            {
                // Repeats come once per Interval for as long as the button stays held.
                OnClick();
            }
        }
    }
}
