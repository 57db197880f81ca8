// The start example: a stand-in for the FDI host program (not the real host). It does the host's part
// only: fills the stand-in device with a value for every item of the plug-in's DD configuration,
// creates the plug-in's activation class, calls IDtmUiFunction.Init with the stand-in device access
// and frame, shows the plug-in in a window and, when the window closes, closes the plug-in through
// BeginClose/EndClose. The frame shows each message box the plug-in asks for and hands the user's
// answer back.
// Usage: FdiHost.exe             the main plug-in (IXVAVAN.ZALREVAN.UIP.FDIUIControl)
//        FdiHost.exe fasttrend   the fast trend plug-in (ZALREVAN_FastTrendUIP.BL.Views.FDIUIControl)
//        FdiHost.exe butterfly   the butterfly diagnostics control (ZALREVAN_ButterflyDiagnosticsUIP.Control),
//                                built on the UIP framework stand-in as that framework would build it
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Xml.Linq;
using Fdi.Dtm.Ui;
using Fdi.StandIn;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.UI;
using uFdiUIP.Service;
using ZALREVAN_ButterflyDiagnosticsUIP.Control;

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
            string start = args.Length > 0 ? args[0] : string.Empty;

            // A value of its type for every item of the DD configuration beside the plug-in, then the
            // start's own values: the tag (ApplicationViewModel.BuildDevice) and the device options
            // (the IsSelectUniversalInputEnabled feature).
            StandInDeviceAccess deviceAccess = new StandInDeviceAccess();
            Dictionary<string, object> valueOfType = new Dictionary<string, object>
            {
                { "Int", 0 }, { "Float", 0f }, { "String", string.Empty }, { "Bool", false }, { "Date", DateTime.Today }, { "Time", TimeSpan.Zero },
            };
            string package = Path.GetDirectoryName(typeof(IXVAVAN.ZALREVAN.UIP.FDIUIControl).Assembly.Location);
            foreach (XElement item in XDocument.Load(Path.Combine(package, "Repositories", "ZALREVAN.DD.xml")).Descendants("DDItem"))
            {
                deviceAccess.SetValue((string)item.Attribute("VarName"), valueOfType[(string)item.Attribute("type")]);
            }

            deviceAccess.SetValue("Tag", "PV-101");
            deviceAccess.SetValue("DeviceOptions", 0x0C);
            StandInFrame frame = new StandInFrame();
            Window window = new Window { Title = "FDI host stand-in", Width = 1024, Height = 768 };
            frame.Ui.AskUser = (text, caption, buttons, icon) => window.Dispatcher.Invoke(() => MessageBox.Show(window, text, caption, buttons, icon));

            if (start == "butterfly")
            {
                window.Content = CreateButterflyDiagnostics(deviceAccess, frame, window);
                application.Run(window);
                return;
            }

            UIElement plugIn = start == "fasttrend" ? (UIElement)new ZALREVAN_FastTrendUIP.BL.Views.FDIUIControl() : new IXVAVAN.ZALREVAN.UIP.FDIUIControl();
            IDtmUiFunction uiFunction = (IDtmUiFunction)plugIn;
            window.Content = plugIn;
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

        /// <summary>
        /// Puts the values 005's control reads into the device (the live control parameters and five
        /// archives of nine values each, with their dates and times in 1/32 ms), builds the control on
        /// the UIP framework stand-in and initializes it once the window is shown (its reads answer on
        /// the UI thread's synchronization context).
        /// </summary>
        private static ButterflyDiagnosticsControl CreateButterflyDiagnostics(StandInDeviceAccess deviceAccess, StandInFrame frame, Window window)
        {
            string[] parameters = { "KPup", "KPdown", "TVup", "TVdown" };
            for (int i = 0; i < parameters.Length; i++)
            {
                deviceAccess.SetValue("Controller_pidPar" + parameters[i], 2f + i);
            }

            for (int archive = 0; archive < 5; archive++)
            {
                deviceAccess.SetValue("CrtlParamArchiveDate_" + archive, DateTime.Today.AddDays(-7 * archive));
                deviceAccess.SetValue("CrtlParamArchiveTime_" + archive, 32 * 3600000 * (archive + 8));
                for (int value = 0; value < 9; value++)
                {
                    deviceAccess.SetValue("ControlParameterArchive_" + (9 * archive + value), 1f + archive + value);
                }
            }

            ILogger logger = new Logger("ZALREVAN_ButterflyDiagnosticsUIP", null, null);
            IDeviceModel device = DeviceFactory.CreateDeviceModel((uint)CultureInfo.CurrentCulture.LCID, "ZALREVAN_ButterflyDiagnosticsUIP.Control", null, null,
                new FdiFrameUiServices(frame, logger), new FdiDeviceModelService(deviceAccess, logger));
            device.Initialize();
            ButterflyDiagnosticsControl control = new ButterflyDiagnosticsControl
            {
                Definition = new ButterflyDiagnosticsControlDefinition(),
                Device = device,
                Controller = new WidgetController(device),
                Logger = logger,
            };
            window.Loaded += (sender, e) => control.Initialize();
            window.Closed += (sender, e) => device.Dispose();
            return control;
        }
    }
}
