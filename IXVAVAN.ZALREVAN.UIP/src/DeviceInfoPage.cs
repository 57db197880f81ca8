/*
 * A wizard page that shows the Finish button while it is active and switches back to Back/Next
 * before moving on. Cancelling is passed straight to the base page.
 */
using System.Windows.Controls;
using Microsoft.Win32;

using SOLRELIO.Controls;
using SOLRELIO.UI;
using SOLRELIO.Core;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    class DeviceInfoPage : MethodPage
    {
        public override void Enter()
        {
            Wizard.SetButtonState(MethodPageButtonState.Finish);
            base.Enter();
        }

        public override void OnNext(LoadNextCallback callback)
        {
            // Restores Back/Next before handing control to the callback, because Enter switched
            // this page to Finish.
            Wizard.SetButtonState(MethodPageButtonState.BackNext);
            DataItemCollection collection = (Controller as WidgetController).BindableItemCollection;
            callback();
        }

        public override void OnCancel(LoadCancelCallback cancelCallback)
        {
            base.OnCancel(cancelCallback);
        }
    }
}
