/*
 * Mediator for the valve test page that keeps the TestExecution label in step with the execution
 * mode. Whenever the user changes AutomaticTestExecutionMode, it shows the automatic or manual
 * text from the controller's resource provider. Changes to other items only pass through to the
 * base handler.
 */
using System;
using System.Text;

namespace IXVAVAN.ZALREVAN.UIP
{
    using SOLRELIO.FDI;
    using SOLRELIO.UI;
    using SOLRELIO.Common;
    using System.Windows;
    using SOLRELIO.Data;
    using SOLRELIO.DeviceUI.Mediators;
    using SOLRELIO.Controls;
    using SOLRELIO.Client;
    using SOLRELIO.Network;

    using NLog;

    public class ValveTestMediator : WidgetMediatorBase, IWidgetMediator, IDisposable
    {

        #region Constructor
        public ValveTestMediator(string name, IWidgetController dataConfiguration, WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {

        }
        #endregion
        /// <summary>
        /// Method to display corresponding label content to Test Execution control
        /// when user selects Manual/Automatic radio button for execution mode
        /// </summary>
        public override void UserValueChanged(object sender, DataItemEventArgs eventArgs)
        {
            // The base handler runs first for every item, before the mode check.
            base.UserValueChanged(sender, eventArgs);
            if (eventArgs.Item.Name == "AutomaticTestExecutionMode")
            {
                // A change arriving before the control exists is ignored, so the label keeps its
                // current text.
                IControl control = Controller.GetControl("TestExecution"); //Retrieve Control for Test Execution
                if (null == control)
                {
                    return;
                }
                // Convert.ToBoolean gives false for null and accepts bools, numbers (nonzero is
                // true) and "True" or "False" in any case. A string such as "1" throws
                // FormatException.
                bool booleanVal = Convert.ToBoolean(eventArgs.Item.UserValue);
                // The control must be a StaticTextBlock, or the as-cast yields null and the call
                // throws.
                if (booleanVal)
                {
                    (control as StaticTextBlock).SetLabelText(Controller.ResourceProvider.GetString("res_AutomaticTestExecution"));
                }
                else
                {
                    (control as StaticTextBlock).SetLabelText(Controller.ResourceProvider.GetString("res_ManualTestExecution"));
                }
            }
        }
        private void SetLabel(string controlName, string text)
        {
            IControl control = Controller.GetControl(controlName);
            if (null == control)
            {
                return;
            }
            StaticTextBlock staticText = control as StaticTextBlock;

        }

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
