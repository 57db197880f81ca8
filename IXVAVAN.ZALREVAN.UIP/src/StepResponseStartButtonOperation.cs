using System;
using SOLRELIO.Controls;
using SOLRELIO.UI;
using SOLRELIO.DeviceUI;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Start test for StepResponse Operation in ZALREVAN
    /// </summary>
    internal class StepResponseStartButtonOperation : OperationBase, IOperation, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public StepResponseStartButtonOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
        }
        #endregion
        #region IOperation Methods

        /// <summary>
        /// Sets the flag indicating the test is running in step response control
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            // Also requires a device, unlike the other start buttons.
            IControl statusControl = Controller.GetControl("StepResponseControl");

            if (statusControl == null || Device == null)
                return false;

            (statusControl as StepResponseControl).StartTest();

            return true;
        }
        #endregion
    }
}
