/*
 * Declares the synchronous download and upload contracts, each bound to an IDevice. Each reads or
 * writes an UploadDownloadItemCollection and returns a StatusCode, with per-item results and
 * diagnostics in out parameters. The delegates cover write-item events and the read and write
 * completion callbacks that DataSource invokes with its responses.
 */
using SOLRELIO.Network;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Core;

namespace SOLRELIO.Client
{
    public delegate void BeforeWriteItemsEventDelegate(object source, WriteItemsEventArgs eventArgs);
    public delegate void DeviceReadCallback(ReadResponse response);
    public delegate void DeviceWriteCallback(WriteResponse response);

    public interface IDeviceDataDownload
    {
        IDevice Device { get; set; }
        StatusCode Read(UploadDownloadItemCollection itemsToRead, out UploadDownloadResultItemCollection result, out DiagnosticInfoCollection diagnosticInfoCollection);
        int GetTotalItemToCollect();
    }

    public interface IDeviceDataUpload
    {
        IDevice Device { get; set; }
        StatusCode Write(UploadDownloadItemCollection itemsToWrite, out UploadDownloadResultItemCollection result, out DiagnosticInfoCollection diagnosticInfoCollection);
    }
}
