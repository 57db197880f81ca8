/*
 * Operation that, when executed, calls the inherited SetTextControlDefaultValue for the
 * StartPosition, TimeInterval and EndPosition controls. Its IOperation and IDisposable members are
 * implemented explicitly and each forwards to the matching OperationBase member, so callers
 * holding the interfaces reach the base state.
 */
using System;
using SOLRELIO.Common;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;
using SOLRELIO.Localization;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    internal class StepResponseTestDefaultTestSettingsEvent : OperationBase, IOperation, IDisposable
    {
        #region Public Methods
        public StepResponseTestDefaultTestSettingsEvent(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {

        }
        #endregion

        #region IOperation Members
        /// <summary>
        /// The three calls always run in this order; the value returned is that of the EndPosition
        /// call, since each assignment replaces the one before.
        /// </summary>
        public bool Execute()
        {
            bool retVal = SetTextControlDefaultValue("StartPosition");
            retVal = SetTextControlDefaultValue("TimeInterval");
            retVal = SetTextControlDefaultValue("EndPosition");
            return retVal;
        }

        #region Properties
        string IOperation.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        OperationDefinition IOperation.OperationDefinition
        {
            get
            {
                return base.OperationDefinition;
            }
            set
            {
                base.OperationDefinition = value;
            }
        }

        SOLRELIO.Network.IDevice IOperation.Device
        {
            get
            {
                return base.Device;
            }
            set
            {
                base.Device = value;
            }
        }

        /// <summary>
        /// Only a getter is given, so ResourceProvider cannot be set through IOperation.
        /// </summary>
        SOLRELIO.Localization.IResourceProvider IOperation.ResourceProvider
        {
            get
            {
                return base.ResourceProvider;
            }
        }

        ControlDefinition IOperation.ControlDefinition
        {
            get
            {
                return base.ControlDefinition;
            }
            set
            {
                base.ControlDefinition = value;
            }
        }
        #endregion

        #endregion

        #region IDisposable Members
        /// <summary>
        /// This explicit implementation is what an IDisposable reference calls; it hands disposal
        /// to OperationBase.
        /// </summary>
        void IDisposable.Dispose()
        {
            base.Dispose();
        }

        #endregion
    }
}
