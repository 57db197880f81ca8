/*
 * Reacts to a subscription response by enabling the automatic test layout and, depending on the
 * device options value, ticking the universal input checkbox. After the base handling, it stops if
 * the response, its results, the DeviceOptions entry, that entry's value or the Controller is
 * missing. The layout is enabled before the options are parsed, so it is enabled even when the
 * value is not an integer. The checkbox is ticked only when bit value 8 is set, and this runs
 * through Dispatcher.Invoke so the change happens on the UI thread.
 */
using System;
using SOLRELIO.Network;
using SOLRELIO.Client;
using SOLRELIO.UI;
using SOLRELIO.DeviceUI;
using System.Windows.Threading;
using System.Windows;
using SOLRELIO;
using SOLRELIO.Controls;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// class to load Universal Input Module widget
    /// </summary>
    public class UniversalInputModuleMediator :SOLRELIO.DeviceUI.Mediators.WidgetMediatorBase, IWidgetMediator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dataConfiguration"></param>
        /// <param name="widgetDefinition"></param>
        public UniversalInputModuleMediator(string name, SOLRELIO.UI.IWidgetController dataConfiguration, SOLRELIO.Common.WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {
        }

        /// <summary>
        /// Method to load Universal Input Module widget after subscribe event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        public override void AfterSubscribe(object sender, SOLRELIO.Client.SubscriptionEvent eventArgs)
        {
            base.AfterSubscribe(sender, eventArgs);
            if (eventArgs == null || eventArgs.Response == null || eventArgs.Response.ResultCollection == null)
                return;

            if (!eventArgs.Response.ResultCollection.Contains("DeviceOptions") || eventArgs.Response.ResultCollection["DeviceOptions"].Value == null
                || Controller == null)
            {
                return;
            }

            // GetControl may return null or some other control type, so the layout is changed only
            // when it is a disabled GridLayout.
            IControl con = Controller.GetControl("AutomaticTestExecutionLayout");
            if (con != null && con is GridLayout && !(con as GridLayout).Enabled)
            {
                (con as GridLayout).Enabled = true;
            }

            int enabledPf = -1;
            string intPf = eventArgs.Response.ResultCollection["DeviceOptions"].Value.ToString();
            // A DeviceOptions value that is not numeric ends the handler without touching the
            // checkbox.
            if (!int.TryParse(intPf, out enabledPf))
            {
                return;
            }
            // The mask keeps only bit value 8. DeviceOptions 12 gives 12 & 8 = 8 and ticks the
            // box, while 4 gives 0 and leaves the box unchanged.
            enabledPf &= 8;
            if (enabledPf.Equals(8))
            {
                System.Windows.Threading.Dispatcher uiDispatcher = System.Windows.Application.Current.Dispatcher;
                uiDispatcher.Invoke(new Action(() =>
                {
                    IControl control = Controller.GetControl("SelectUniversalInput");
                    if (control != null)
                    {
                        CheckBoxControl checkedBtn = control as CheckBoxControl;
                        checkedBtn.chkControl.IsChecked = true;
                    }
                }));
            }
        }
    }
}
