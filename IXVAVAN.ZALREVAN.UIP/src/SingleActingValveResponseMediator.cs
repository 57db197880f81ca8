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
    /// class to load Single acting valve response widget
    /// </summary>
    public class SingleActingValveResponseMediator : SOLRELIO.DeviceUI.Mediators.WidgetMediatorBase, IWidgetMediator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dataConfiguration"></param>
        /// <param name="widgetDefinition"></param>
        public SingleActingValveResponseMediator(string name, SOLRELIO.UI.IWidgetController dataConfiguration, SOLRELIO.Common.WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {

        }

        /// <summary>
        /// Method to load Single acting valve response widget after subscribe event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        public override void AfterSubscribe(object sender, SOLRELIO.Client.SubscriptionEvent eventArgs)
        {
            base.AfterSubscribe(sender, eventArgs);
            if (eventArgs == null || eventArgs.Response == null || eventArgs.Response.ResultCollection == null)
                return;

            // The trigger key is PressureDeactivateY2, but the legend state comes from
            // StepPressureDeactivateY2 below.
            if (!eventArgs.Response.ResultCollection.Contains("PressureDeactivateY2") || eventArgs.Response.ResultCollection["PressureDeactivateY2"].Value == null
                || Controller == null)
            {
                return;
            }

            //Creating object for valve response test control and get the valve response value from device
            IControl control = Device.WidgetCollection[0].GetControl("StepResponseControl");
            // The cast inside the dispatcher call depends on this type check.
            if (!(control is StepResponseControl))
                return;
            DataItem stepResponse = Device.WidgetCollection[0].GetItem("StepPressureDeactivateY2");
            if(stepResponse == null)
                return;
            // The legend is changed on the UI thread, and the Checked value is read when the
            // dispatched action runs.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ((StepResponseControl)control).LegendVisibility(stepResponse.Checked);
            }));
        }
    }
}
