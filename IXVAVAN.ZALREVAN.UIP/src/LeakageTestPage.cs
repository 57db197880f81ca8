/*
 * Drives the leakage test step. Entering the page enables Back and Next and resets the
 * "LeakageTestResult" item to NotStarted. Next continues at once, and Cancel clears the
 * controller's shared items and restarts the wizard on the "LinearFlow" path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Common;
using SOLRELIO.UI;
using SOLRELIO.Controls;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class LeakageTestPage : SOLRELIO.Controls.MethodPage
    {
        public override void Enter()
        {
            base.Enter();
            this.Wizard.SetButtonState(MethodPageButtonState.Back | MethodPageButtonState.Next);

            EnumDataItem leakageTestResult = this.Controller.GetItem("LeakageTestResult") as EnumDataItem;
            if (leakageTestResult != null)
            {
                // Reset on every entry, so a result left from an earlier pass through this page is
                // replaced by NotStarted.
                leakageTestResult.SetValue((int)LeakageTestStatus.NotStarted);
            }
        }

        public override void OnNext(LoadNextCallback callback)
        {
            // No state is saved before continuing; the result item is left as the test set it.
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
