/*
 * After subscription completes, saves the step response graph and chooses the next wizard page. It
 * picks the speed-over-position page when the SpeedOverPositionTestResult item holds 1 and the
 * test summary otherwise, then advances. ValveTrendMediator reads the same flag, and the
 * speed-over-position mediator adds only the summary path, so the pages form a chain that ends at
 * the summary.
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
    public class StepResponseTrendMediator : WidgetMediatorBase, IWidgetMediator, IDisposable
    {
        #region Constructor
        public StepResponseTrendMediator(string name, IWidgetController dataConfiguration, WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {

        }
        #endregion
        #region Events
        public override void AfterSubscribe(object sender, SubscriptionEvent eventArgs)
        {
            if (Controller == null) { return; }
            // The synchronous Invoke runs the control work on the UI thread and blocks until it
            // finishes.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Without the graph control the method returns before any path is added, so the
                // wizard is not advanced.
                IControl svt = Controller.GetControl("StepResponseGraph");
                if (svt == null)
                {
                    return;
                }
                (svt as StepResponseTrend).SaveGraphControl();
                // The item is looked up by name and kept only if it is an EnumDataItem. Only a
                // value whose string form is exactly "1" selects the speed-over-position page; a
                // missing item, a null value or anything else, such as "0", leads to the summary.
                EnumDataItem _speedOverPositionTestResult = Controller.BindableItemCollection["SpeedOverPositionTestResult"] as EnumDataItem;
                // Check whether SpeedOverPosition  is enabled or not,if enabled show speed over position widget path
                if (_speedOverPositionTestResult != null && _speedOverPositionTestResult.Value != null && _speedOverPositionTestResult.Value.ToString().Equals("1"))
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
