// Stands in for the Silverlight runtime (System.Windows.Threading): only the members the app calls.
namespace System.Windows.Threading
{
    using System.Threading;

    /// <summary>Ticks every Interval from Start until Stop, one tick at a time; no tick runs once Stop returns.</summary>
    public class DispatcherTimer
    {
        private readonly Timer timer;
        private bool running;

        public DispatcherTimer()
        {
            this.timer = new Timer(this.OnTimer);
        }

        public event EventHandler Tick;

        public TimeSpan Interval { get; set; }

        /// <summary>Starts, or restarts, the interval.</summary>
        public void Start()
        {
            lock (this.timer)
            {
                this.running = true;
                this.timer.Change(this.Interval, this.Interval);
            }
        }

        public void Stop()
        {
            lock (this.timer)
            {
                this.running = false;
                this.timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        private void OnTimer(object state)
        {
            lock (this.timer)
            {
                if (this.running)
                {
                    this.Tick?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
