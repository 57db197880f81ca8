/*
 * Reacts to user changes of the TrendSelection item: it shows or hides the test selection group
 * and copies the selected entry's text into the cycle test group box header. Its interface members
 * forward to the mediator base class.
 */
using System;
using SOLRELIO.Client;
using SOLRELIO.Configuration;
using SOLRELIO.Controls;
using SOLRELIO.Data;
using SOLRELIO.Network;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class TrendSelectionMediator : SOLRELIO.DeviceUI.Mediators.WidgetMediatorBase, SOLRELIO.UI.IWidgetMediator, IDisposable
    {
        public TrendSelectionMediator(string name, IWidgetController dataConfiguration, SOLRELIO.Common.WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {
        }
        public override void UserValueChanged(object sender, DataItemEventArgs eventArgs)
        {
            if (eventArgs == null || eventArgs.Item == null || string.IsNullOrEmpty(eventArgs.Item.Name) || eventArgs.Item.UserValue == null || Controller == null)
            {
                return;
            }

            if (eventArgs.Item.Name == "TrendSelection")
            {
                IControl MyControl = Controller.GetControl("TestSelctionGroup");
                if (MyControl == null)
                {
                    return;
                }
                // Any value whose text is not "0" shows the group, so 0 hides it and 2 shows it.
                MyControl.Visible = (eventArgs.Item.UserValue.ToString() != "0" ? true : false);

                IControl MyGroupBox = Controller.GetControl("CycleTestLayout");
                if (MyGroupBox == null)
                {
                    // A missing group box ends the handler here, after the visibility change has
                    // already been applied.
                    return;
                }

                IControl SelectControl = Controller.GetControl("TrendSelection");
                // The TrendSelection control must be a SelectControl, the group box a
                // GroupBoxLayout and the selected item an EnumItem, or the as casts give null and
                // the access throws.
                if (SelectControl != null && (SelectControl as SelectControl).Combo.SelectedItem != null)
                {
                    (MyGroupBox as GroupBoxLayout).Header = ((SelectControl as SelectControl).Combo.SelectedItem as EnumItem).Text;
                }
            }
        }
        /// <summary>
        /// Explicit interface members forward to the base class, so Name, Device and Dispose behave
        /// the same through IWidgetMediator or IDisposable as through the base.
        /// </summary>
        string SOLRELIO.UI.IWidgetMediator.Name
        {
            get
            {
                return base.Name;
            }
        }
        IDevice SOLRELIO.UI.IWidgetMediator.Device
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
        void IDisposable.Dispose()
        {
            base.Dispose();
        }
    }
}
