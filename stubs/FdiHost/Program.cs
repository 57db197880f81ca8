// The start example: a stand-in for the FDI host program (not the real host). It does the host's part
// only: fills the stand-in device, creates the plug-in's activation class, calls IDtmUiFunction.Init
// with the stand-in device access and frame, shows the plug-in in a window and, when the window
// closes, closes the plug-in through BeginClose/EndClose.
// Usage: FdiHost.exe             the main plug-in (IXVAVAN.ZALREVAN.UIP.FDIUIControl)
//        FdiHost.exe fasttrend   the fast trend plug-in (ZALREVAN_FastTrendUIP.BL.Views.FDIUIControl)
using System;
using System.Globalization;
using System.Windows;
using Fdi.Dtm.Ui;
using Fdi.StandIn;

namespace FdiHost
{
    /// <summary>
    /// Starts a plug-in on the stand-in host.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // Created first, as in a WPF host: the plug-in uses Application.Current's dispatcher.
            Application application = new Application();

            // The variables the start reads: the tag (ApplicationViewModel.BuildDevice) and the
            // device options (the IsSelectUniversalInputEnabled feature).
            StandInDeviceAccess deviceAccess = new StandInDeviceAccess();
            deviceAccess.SetValue("Tag", "PV-101");
            deviceAccess.SetValue("DeviceOptions", 0x0C);
            StandInFrame frame = new StandInFrame();

            bool fastTrend = args.Length > 0 && args[0] == "fasttrend";
            UIElement plugIn = fastTrend ? (UIElement)new ZALREVAN_FastTrendUIP.BL.Views.FDIUIControl() : new IXVAVAN.ZALREVAN.UIP.FDIUIControl();
            IDtmUiFunction uiFunction = (IDtmUiFunction)plugIn;

            Window window = new Window { Title = "FDI host stand-in", Content = plugIn, Width = 1024, Height = 768 };
            bool closing = false, closed = false;
            window.Closing += (sender, e) =>
            {
                if (closed)
                {
                    return;
                }

                // The window stays open until the plug-in has closed (BeginClose once); EndClose runs on the UI thread.
                e.Cancel = true;
                if (closing)
                {
                    return;
                }

                closing = true;
                uiFunction.BeginClose(null, ar => window.Dispatcher.BeginInvoke(new Action(() =>
                {
                    uiFunction.EndClose(ar);
                    closed = true;
                    window.Close();
                })), null);
            };

            uiFunction.Init(deviceAccess, frame, () => window.Dispatcher.BeginInvoke(new Action(window.Close)), Context.Online, RegionInfo.CurrentRegion, CultureInfo.CurrentCulture);
            application.Run(window);
        }
    }
}
