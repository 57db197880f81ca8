/*
 * After subscription completes, saves the speed-over-position graph, sets the test summary as the
 * next page and advances the method wizard, all on the UI thread. If the controller or the graph
 * control is missing, no path is added and the wizard stays where it is.
 */
using System;
using System.Windows;
using IXVAVAN.ZALREVAN.UIP;
namespace IXVAVAN.ZALREVAN.UIP
{
    using SOLRELIO.FDI;
    using SOLRELIO.UI;
    using SOLRELIO.Common;
    using SOLRELIO.Data;
    using SOLRELIO.DeviceUI.Mediators;
    using SOLRELIO.Controls;
    using SOLRELIO.Client;
    using SOLRELIO.Network;

    using NLog;
    public class SpeedOverTrendMediator : WidgetMediatorBase, IWidgetMediator, IDisposable
    {
        #region Constructor
        public SpeedOverTrendMediator(string name, IWidgetController dataConfiguration, WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {

        }
        #endregion
        #region Events
        public override void AfterSubscribe(object sender, SubscriptionEvent eventArgs)
        {
            if (Controller == null) { return; }
            // Invoke is synchronous, so AfterSubscribe returns only after the graph is saved and
            // navigation is requested; the controls are touched on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // The control must be a SpeedOverPositionTrend and the widget a MethodWidget; any
                // other type makes the as-casts yield null and the calls throw.
                IControl spot = Controller.GetControl("SpeedOverPositionGraph");
                if (spot == null)
                {
                    return;
                }
                (spot as SpeedOverPositionTrend).SaveGraphControl();
                (Controller.Widget as MethodWidget).AddDynamicPath("TestSummaryWidget");
                (Controller.Widget as MethodWidget).LoadNextCallHandler();
            }));
        }
        #endregion
        #region IWidgetMediator Parameter Wrappers


        /// <summary>
        /// Explicit interface members forward to the inherited Name and Device.
        /// </summary>
        string IWidgetMediator.Name
        {
            get
            {
                return Name;
            }
        }

        IDevice IWidgetMediator.Device
        {
            get
            {
                return Device;
            }
            set
            {
                Device = value;
            }
        }



        #endregion

        #region IWidgetMediator Method Wrappers

        /// <summary>
        /// Forwards to the inherited public Dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
        }

        #endregion

    }

}
