using System;
using System.Windows.Controls;
using ItemCollection = SOLRELIO.Data.ItemCollection;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Data;

namespace SOLRELIO.UI
{
    /// <summary>
    /// Routes device read/write completions back through the dispatcher of a Button made on the
    /// constructing thread.
    /// </summary>
    public class UIAsyncIO : IAsyncIO, IDisposable
    {
        private IWidgetController Controller { get; set; }

        private Button _Btn = null;
        /// <summary>
        /// Initializes the UIAsyncIO - used for read and write cycles to the device
        /// </summary>
        /// <param name="controller">The IWidgetController instance that will be used to read and write</param>
        public UIAsyncIO(IWidgetController controller)
        {
            Controller = controller;
            // The Button exists only for its Dispatcher, so this object must be built on the UI
            // thread for callbacks to land there.
            _Btn = new Button();
        }

        /// <summary>
        /// Write asynchronously the specified ItemValueCollection
        /// </summary>
        /// <param name="context">Operation context that might be used to get the results from the Write action.</param>
        /// <param name="itemsToWrite">Data of items to be written</param>
        /// <param name="deviceWritecallback">Asynchronous callback.</param>
        /// <returns>An asynchronous result that references the asynchronous write.</returns>
        public System.IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceWritecallback)
        {
            var result =
                Controller.Device.WriteAsync(context, itemsToWrite, 
                                      writeResponse =>
                                            _Btn.Dispatcher.Invoke(deviceWritecallback, writeResponse));
            return result;
        }

        /// <summary>
        /// Read asynchronously the specified ItemValueCollection
        /// </summary>
        /// <param name="context">Operation context that might be used to get the results from the Read action."</param>
        /// <param name="itemsToRead">Data of items to be read."</param>
        /// <param name="deviceReadcallback">Asynchronous callback.</param>
        /// <returns>An asynchronous result that references the asynchronous read.</returns>
        public System.IAsyncResult ReadAsync(OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback)
        {
            var result =
                Controller.Device.ReadAsync(context, itemsToRead, 
                                     readResponse => _Btn.Dispatcher.Invoke(deviceReadcallback, readResponse));
            return result;
        }

        /// <summary>
        /// Writes the Hot Items (configured parameters with Update Write Instantly = true) asynchronously.
        /// </summary>
        /// <param name="priority">The priority.</param>
        /// <param name="callback">The callback.</param>
        /// <returns></returns>
        public System.IAsyncResult WriteHotItemsAsync(int priority, DeviceWriteCallback callback = null)
        {
	        // A null callback is allowed here. The completion is then dropped without touching the
	        // dispatcher.
	        var result = Controller.WriteHotItemsAsync(priority,writeCompleted => { if (callback != null) _Btn.Dispatcher.Invoke(callback, writeCompleted); });
        	return result;
        }



        /// <summary>
        /// Interface implementation
        /// </summary>
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                // Only the controller reference is released. The Button is kept, and calls made
                // after Dispose throw on the null Controller.
                if (Controller != null) Controller = null;

            }

        }

        #endregion
    }
}
