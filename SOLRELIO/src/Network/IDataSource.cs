/*
 * Declares what a device's data source offers. Synchronous reads and writes return a StatusCode
 * and pass results and diagnostics out through parameters. Asynchronous ones return an
 * IAsyncResult and report through a DeviceReadCallback or DeviceWriteCallback. There are also
 * setup from a DeviceDefinition, cancel by session, disconnect, and a communication status. Every
 * read and write takes an OperationContext, and traffic records can be read back by position or by
 * tick range.
 */
using System;
using System.Collections.Generic;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.DataAccess;

namespace SOLRELIO.Network
{
    /// <summary>
    /// The source a device reads from and writes to (implemented by <see cref="DataSource"/>).
    /// </summary>
    public interface IDataSource : IDisposable
    {
        DeviceIdentity Identity { get; set; }
        string DeviceID { get; }

        /// <summary>
        /// Reads come in three shapes: collections in and out, arrays out, or one item with one
        /// result. The overload to use depends on whether the caller holds collections, arrays or a
        /// single item.
        /// </summary>
        StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfoCollection);
        StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResult[] values, out DiagnosticInfo[] diagnosticInfos);
        StatusCode Read(OperationContext context, Item itemToRead, out ItemValueResult resultValue, out DiagnosticInfo diagnosticInfo);
        IAsyncResult ReadAsync(OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback);
        IAsyncResult ReadAsync(OperationContext context, Item itemToRead, DeviceReadCallback deviceReadcallback);
        StatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection resultCollection, out DiagnosticInfoCollection diagnosticInfoCollection);
        StatusCode Write(OperationContext context, ItemValue itemToWrite, out ItemResult result, out DiagnosticInfo diagnosticInfo);
        /// <summary>
        /// Unlike the other Write overloads, this one takes its result and diagnostic arrays by
        /// ref, so the caller passes arrays in and may get them filled or replaced.
        /// </summary>
        StatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos);
        IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceReadcallback);
        IAsyncResult WriteAsync(OperationContext context, ItemValue itemToWrite, DeviceWriteCallback deviceReadcallback);

        void Initialize(DeviceDefinition definition);
        void CancelRequests(Guid sessionID);
        void Disconnect();
        /// <summary>
        /// Communication status is a plain int handled through a getter and setter method pair
        /// rather than a property.
        /// </summary>
        int GetCommunicationStatus();
        void SetCommunicationStatus(int status);
        List<IOBuffer> GetChannelTrafficData(int position, int count);
        List<IOBuffer> GetChannelTrafficData(long startTicks, long endTicks);
    }
}
