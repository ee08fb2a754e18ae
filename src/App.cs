namespace ImageSnipperV2
{
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// The start: the plug-in creates App with the object tag's initParams, and App shows Page3.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
        }

        public static IDictionary<string, string> GetInitParmas { get; private set; }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            GetInitParmas = e.InitParams;
            this.RootVisual = new Page3();
        }
    }
}
