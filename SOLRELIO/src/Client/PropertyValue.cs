/*
 * Declares a data-transfer contract that can be started and stopped and reports whether it is
 * running and how many items it will transfer. It raises events for the start, for progress
 * through TransferEventArgs, for completion, and for errors carrying the exception and a message.
 */
using System;
using SOLRELIO.DataAccess;
namespace SOLRELIO.Client
{
    public delegate void DataTransferStartedDelegate(EventArgs arg);
    public delegate void DataTransferStatusDelegate(TransferEventArgs transferStatus);
    public delegate void DataTransferCompletedDelegate(EventArgs arg);
    public delegate void DataTransferErrorDelegate(Exception exp, string errorMsg, EventArgs arg);

    public interface IDeviceDataTransfer
    {
        void Start();
        void Stop();
        bool IsInProgress { get; }
        int GetItemsToTransfer();
        event DataTransferStartedDelegate DataTransferStarted;
        event DataTransferStatusDelegate DataTransferStatus;
        event DataTransferCompletedDelegate DataTransferCompleted;
        event DataTransferErrorDelegate DataTransferError;
    }
}
