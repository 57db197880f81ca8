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
    /// Start test for Valve Signature Collapse operation in ZALREVAN
    /// </summary>
    internal class ValveSignatureStartButtonOperation : OperationBase, IOperation, IDisposable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public ValveSignatureStartButtonOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
        }

        #region IOperation Methods

        /// <summary>
        /// Sets the flag indicating the test is running in valve signature control
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            // A control of another type makes the cast yield null and throws on StartTest; only a
            // missing control returns false.
            IControl statusControl = Controller.GetControl("ValveSignatureControl");

            if (statusControl == null)
                return false;

            (statusControl as ValveSignatureControl).StartTest();
            return true;
        }
        #endregion
    }
}
