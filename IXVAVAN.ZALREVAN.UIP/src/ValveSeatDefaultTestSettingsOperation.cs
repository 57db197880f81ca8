/*
 * Runs the base class's SetTextControlDefaultValue on the four acceptance limit controls, in the
 * order written: minimum and maximum, then their universal counterparts.
 */
using System;

using SOLRELIO;
using SOLRELIO.Common;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    class ValveSeatDefaultTestSettingsOperation : OperationBase, IOperation
    {
        #region Construtors

        public ValveSeatDefaultTestSettingsOperation(OperationDefinition operationalDefinition, IWidgetController widgetController) : base(widgetController)
        {
        }

        #endregion

        #region Public Methods

        public Boolean Execute()
        {
            // No call is skipped after an earlier one fails, and success is reassigned each time,
            // so the returned value comes from AcceptableUniversalMax alone.
            Boolean success = SetTextControlDefaultValue("AcceptableMin");

            success = SetTextControlDefaultValue("AcceptableMax");

            success = SetTextControlDefaultValue("AcceptableUniversalMin");

            success = SetTextControlDefaultValue("AcceptableUniversalMax");

            return success;
        }

        #endregion
    }
}
