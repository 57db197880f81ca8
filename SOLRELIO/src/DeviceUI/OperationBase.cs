/*
 * Base for device operations driven from a widget controller: it writes user-edited values to a
 * device, bracketed by an unlock and a lock done by writing 1 and then 0 to
 * CoordinatorHartRequest. WriteDeviceItems with names picks the changed items from the controller
 * and hands them to the collection overload, which unlocks, writes, clears the hot flags of the
 * written items and locks again. Failures are shown through the controller, and the device is
 * relocked after a failed unlock or write. Dispose only drops the references held here.
 */
using System;
using System.Text;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.UI;
using System.Linq;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace SOLRELIO.DeviceUI
{
    public class OperationBase
    {
        protected IWidgetController Controller { get; set; }
        public IDevice Device { get; set; }
        /// <summary>
        /// Reads through Device, so Device must be set before this or GetString is used.
        /// </summary>
        public IResourceProvider ResourceProvider
        {
            get
            {
                return Device.ResourceProvider;
            }
        }
        public string Name { get; set; }
        public OperationDefinition OperationDefinition { get; set; }
        public ControlDefinition ControlDefinition { get; set; }
        public OperationBase(IWidgetController deviceDataConfiguration)
        {
            Controller = deviceDataConfiguration;
        }
        public string GetString(string ID)
        {
            return ResourceProvider.GetString(ID);
        }
        public virtual bool DeathByStupidity()
        {
            return false;
        }

        /// <summary>
        /// Returns false only when there is no controller; a missing control or item still returns
        /// true. A differing item is reset to the control's default text, and the hot flag is
        /// cleared whether or not it changed.
        /// </summary>
        public bool SetTextControlDefaultValue(string itemName)
        {
            if (Controller == null)
            {
                return false;
            }

            IControl control = Controller.GetControl(itemName);

            if (null != control && null != control.Definition)
            {
                DataItem item = Controller.GetItem(control.Definition.Name);
                if (item != null && !item.Text.Equals(control.Definition.DefaultValue))
                {
                    item.UserValue = control.Definition.DefaultValue;
                    item.IsHot = false;
                }
                else if (item != null)
                {
                    item.IsHot = false;
                }
            }
            return true;
        }
        public StatusCode UnLock()
        {
            StatusCode statusCode = StatusCode.Bad;
            if (Device  == null)
            {
                return statusCode;
            }

            // On failure the error is shown through Controller and the lock value is written
            // straight back, with the code shown as an unsigned number.
            statusCode = Device.Write("CoordinatorHartRequest", 1);
            if (StatusCode.IsError(statusCode))
            {
                string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.",
                        statusCode.Message,
                        (uint)statusCode.Code);
                Controller.ShowErrorMessage(message);
                Lock();
            }
            return statusCode;
        }

        public StatusCode Lock()
        {
            StatusCode statusCode = StatusCode.Bad;
            if (Device == null)
            {
                return statusCode;
            }

            statusCode = Device.Write("CoordinatorHartRequest", 0);
            return statusCode;
        }

        /// <summary>
        /// The returned status is the lock result when the write succeeds, so a failed relock is
        /// reported even though the values were written.
        /// </summary>
        public StatusCode WriteDeviceItems(ItemValueCollection itemValueCollection)
        {
            StatusCode statusCode = StatusCode.Bad;
            statusCode = UnLock();
            if (StatusCode.IsError(statusCode))
                return statusCode;

            ItemResultCollection itemResultCollection = null;
            DiagnosticInfoCollection diagnosticInfoCollection = null;

            statusCode = Device.Write(new OperationContext(), itemValueCollection, out itemResultCollection, out diagnosticInfoCollection);
            if (StatusCode.IsError(statusCode))
            {
                // Passes isUnlocked as true so the handler relocks the device.
                HandleWriteStatusCode(statusCode.Message, itemResultCollection, true);
                return statusCode;
            }
            Controller.ClearHotItems(itemResultCollection);
            statusCode = Lock();
            if (StatusCode.IsError(statusCode))
            {
                return statusCode;
            }
            return statusCode;
        }

        public void HandleWriteStatusCode(string message, ItemResultCollection itemResultCollection, bool isUnlocked = false)
        {
            // Without a controller or results, the handler only relocks, even when isUnlocked is
            // false, and shows no message. Otherwise the first failing item's status is shown,
            // else the overall message if not empty.
            if (Controller == null || itemResultCollection == null)
            {
                Lock();
            }
            else
            {
                ItemResult resultStatus = itemResultCollection.Where(I => StatusCode.IsError(I.StatusCode)).FirstOrDefault();
                if (resultStatus != null)
                {
                    message = string.Format("Failed to write {0} parameter. \nError message = {1}. \nError code = {2}.",
                                                         resultStatus.Name,
                                                         message,
                                                         (uint)resultStatus.StatusCode.Code);
                    Controller.ShowErrorMessage(message);
                }
                else if(!string.IsNullOrEmpty(message))
                {
                    Controller.ShowErrorMessage(message); 
                }
                if (isUnlocked)
                {
                    Lock();
                }
            }
        }


        public StatusCode WriteDeviceItems(string[] items)
        {
            ItemValueCollection itemValueCollection = new ItemValueCollection();

            foreach (string name in items)
            {
                DataItem item = Controller.GetItem(name);
                // Only items whose user value differs from the device value by Equals are written;
                // unknown names and unset user values are skipped.
                if (item == null
                    || item.UserValue == null
                    || item.UserValue.Equals(item.DeviceValue))
                {
                    continue;
                }
                itemValueCollection.Add(new ItemValue(item.Name, item.UserValue));
            }
            // Nothing to write returns Good without unlocking or touching the device.
            if (itemValueCollection == null || itemValueCollection.Count <= 0)
            {
                return StatusCode.Good;
            }
            return WriteDeviceItems(itemValueCollection);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Clears references only; the device and controller are not disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (Device != null)
                    Device = null;
                if (OperationDefinition != null)
                    OperationDefinition = null;
                if (Controller != null)
                    Controller = null;
                if (ControlDefinition != null)
                    ControlDefinition = null;
            }
        }
    }
}
