/*
 * Runs the speed-over-position step. On entry Back, Next and Cancel are enabled. Next saves the
 * graph of the control registered as "SpeedOverPositionControl" before invoking the wizard's
 * callback. Cancel clears the controller's shared items and restarts the wizard on "LinearFlow".
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO;
using SOLRELIO.UI;
using SOLRELIO.Common;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class SpeedOverPositionTestPage : SOLRELIO.Controls.MethodPage
    {
        public override void Enter()
        {      
            base.Enter();          
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next | MethodPageButtonState.Cancel);
        }

        public override void OnNext(LoadNextCallback callback)
        {
            // If the control is missing or of another type, an error is logged and the callback is
            // never invoked, so the wizard is not told to move on.
            IControl speedOverPositionControl = Controller.GetControl("SpeedOverPositionControl");
            if (speedOverPositionControl == null)
            {
                Log.Error("ManualTestExecution::SpeedOverPosition:Failed to get the SpeedOverPositionControl");
                return;
            }
            SpeedOverPositionControl sPositionControl = speedOverPositionControl as SpeedOverPositionControl;
            if (sPositionControl == null)
            {
                Log.Error("ManualTestExecution::SpeedOverPosition:Failed to cast the SpeedOverPositionControl");
                return;
            }
           
            // The graph is saved before the callback so it is stored before the next page is
            // loaded.
            sPositionControl.SaveGraphControl();            
            callback.Invoke();
        }

        public override void OnBack()
        {
            base.OnBack();
        }

        public override void OnCancel(LoadCancelCallback cancelCallback)
        {
            if (this.Controller != null && this.Controller.BindableItemCollection != null)
            {
                this.Controller.BindableItemCollection.Clear();
            }

            this.Wizard.RemoveAllPages();
            this.Wizard.AddMethodPath("LinearFlow");
            cancelCallback.Invoke();
        }
    }
}
