/*
 * After subscription completes, saves the valve signature graph, picks exactly one next page and
 * advances the method wizard on the UI thread. The step response page wins when
 * StepResponseTestResult is 1. Otherwise the speed-over-position page is chosen when
 * SpeedOverPositionTestResult is 1, and the test summary in every other case. A
 * speed-over-position page skipped here can still follow later, because StepResponseTrendMediator
 * checks that flag again.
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
    public class ValveTrendMediator : WidgetMediatorBase, IWidgetMediator, IDisposable
    {
        #region Constructor
        public ValveTrendMediator(string name, IWidgetController dataConfiguration, WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {

        }
        #endregion
        #region Events
        public override void AfterSubscribe(object sender, SubscriptionEvent eventArgs)
        {


            if (Controller == null) { return; }
            // The synchronous Invoke keeps control access on the UI thread and returns only after
            // navigation is requested.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // A missing graph control ends the method before any path is added, so the wizard
                // is not advanced.
                IControl vst = Controller.GetControl("ValveSignatureGraph");
                if (vst == null)
                {
                    return;
                }
                (vst as ValveSignatureTrend).SaveGraphControl();
                // Both flags are read up front. Each is null when its item is missing or not an
                // EnumDataItem, and it counts as set only if its value's string form is exactly
                // "1". Example: step response "1" with speed-over-position "1" adds only
                // StepResponseWidget here; step response "0" with speed-over-position "1" adds
                // SpeedOverPositionWidget.
                EnumDataItem _stepResponseTestResult = Controller.BindableItemCollection["StepResponseTestResult"] as EnumDataItem;
                EnumDataItem _speedOverPositionTestResult = Controller.BindableItemCollection["SpeedOverPositionTestResult"] as EnumDataItem;
                // Check whether step response enabled or not,if enabled show step response widget path
                if (_stepResponseTestResult != null && _stepResponseTestResult.Value != null && _stepResponseTestResult.Value.ToString().Equals("1"))
                {
                    (Controller.Widget as MethodWidget).AddDynamicPath("StepResponseWidget");
                }
                // Check whether SpeedOverPosition  is enabled or not,if enabled show speed over position widget path
                else if (_speedOverPositionTestResult != null && _speedOverPositionTestResult.Value != null && _speedOverPositionTestResult.Value.ToString().Equals("1"))
                {
                    (Controller.Widget as MethodWidget).AddDynamicPath("SpeedOverPositionWidget");
                }
                else
                {
                    (Controller.Widget as MethodWidget).AddDynamicPath("TestSummaryWidget");
                }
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
