// Tests of 002's channel base (DataAccess/ChannelBase): its traffic log; of the request queue of its
// data source (Network/DataSource); of the device data transfer (Client/DeviceDataTransfer); and of
// polling connections for devices (Infrastructure/DeviceFinder).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Connection;
using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.Network;
using SOLRELIO.DataAccess;
using SOLRELIO.Infrastructure;
using Xunit;

namespace ZALREVAN.Tests.SOLRELIO
{
    public class ChannelTests
    {
        /// <summary>Test channel that logs a given buffer as its current traffic.</summary>
        private class TrafficChannel : ChannelBase
        {
            public void Record(IOBuffer buffer)
            {
                _CurrTrafficData = buffer;
                EnqueueChannelTrafficData();
            }
        }

        /// <summary>Test data source whose read blocks its worker until released.</summary>
        private class BlockingSource : DataSource
        {
            internal readonly ManualResetEvent Reading = new ManualResetEvent(false), Release = new ManualResetEvent(false);

            public override StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResult[] values, out DiagnosticInfo[] diagnosticInfos)
            {
                Reading.Set();
                Release.WaitOne(5000);
                values = new ItemValueResult[0];
                diagnosticInfos = new DiagnosticInfo[0];
                return StatusCode.Good;
            }
        }

        [Fact]
        public void CancelRequestsRemovesAQueuedWrite()
        {
            BlockingSource source = new BlockingSource();
            // This read keeps the source's worker busy, so the write queued next has to wait
            // instead of running.
            source.ReadAsync(new OperationContext(), new Item("PV"), response => { });
            // Waits until the worker is inside Read, so the write below is known to queue behind
            // the read.
            Assert.True(source.Reading.WaitOne(5000));
            OperationContext context = new OperationContext { SessionID = Guid.NewGuid() };
            // Only the write carries this session id. The blocking read uses a default context, so
            // cancelling the session can reach only the write.
            IAsyncResult write = source.WriteAsync(context, new ItemValue("SP", 1f), response => { });

            // Cancels while the write is still queued. The blocked read is released only
            // afterwards, so the write cannot have run before the cancel.
            source.CancelRequests(context.SessionID);
            source.Release.Set();
            source.Stop();

            // A completed result for a write that never ran shows the cancel finished the queued
            // request instead of leaving it pending.
            Assert.True(write.IsCompleted);
        }

        [Fact]
        public void CancelRequestsOfOneSessionKeepsAnotherSessionsRunningRead()
        {
            BlockingSource source = new BlockingSource();
            bool called = false;
            // The read belongs to its own new session. The callback sets called only if the read
            // really finishes.
            IAsyncResult read = source.ReadAsync(new OperationContext { SessionID = Guid.NewGuid() }, new Item("PV"), response => called = true);
            Assert.True(source.Reading.WaitOne(5000));

            // Cancels a different, freshly made session id. The read already running in the worker
            // must go on to complete.
            source.CancelRequests(Guid.NewGuid());
            source.Release.Set();
            // Waits up to 5 s for the read to complete before calling Stop, so the assert does not
            // depend on how Stop treats an unfinished read.
            SpinWait.SpinUntil(() => read.IsCompleted, 5000);
            source.Stop();

            Assert.True(called);
        }

        [Fact]
        public void TrafficLogKeepsTheNewest101Entries()
        {
            TrafficChannel channel = new TrafficChannel();
            // 105 buffers with Address 0 to 104, told apart by reference in the asserts.
            List<IOBuffer> buffers = Enumerable.Range(0, 105).Select(i => new IOBuffer { Address = i }).ToList();
            // Each Record adds one entry in call order, so buffers[0] is the oldest.
            buffers.ForEach(channel.Record);

            // Asks from index 0 for up to 200 entries, more than the log holds, so the whole log
            // comes back.
            List<IOBuffer> log = channel.GetChannelTrafficData(0, 200);

            // Of 105 recorded entries, 101 remain. The oldest 4 (indices 0 to 3) are dropped, so
            // the first kept entry is buffers[4].
            Assert.Equal(101, log.Count);
            Assert.Same(buffers[4], log[0]);
        }

        [Fact]
        public void SecondTransferRunCopiesEveryItem()
        {
            // A device over the test package. Its configuration is replaced next with one holding
            // variables A, B and C.
            ClientFDADevice device = ConfigurationTests.NewDevice();
            FDADeviceConfiguration fda = new FDADeviceConfiguration();
            SmartParserSection variables = new SmartParserSection("variableSection", fda);
            fda.AddSection(variables);
            foreach (string name in new[] { "A", "B", "C" })
                variables.AddElement(new VariableDefinition { Name = name });
            device.FDADeviceConfiguration = fda;
            // One Copier serves as both the download and the upload side of the transfer.
            Copier copier = new Copier { Device = device };
            DeviceDataTransfer transfer = new DeviceDataTransfer(copier, copier);
            ItemValueCollection items = new ItemValueCollection();
            foreach (string name in new[] { "A", "B", "C" })
                items.Add(new ItemValue { Name = name });
            // The same three names as the variables, so each item has a definition.
            transfer.SetCollection(items);
            int reported = 0;
            AutoResetEvent done = new AutoResetEvent(false);
            // Counts status events across both runs. Completion is signalled through the
            // AutoResetEvent.
            transfer.DataTransferStatus += A => reported++;
            transfer.DataTransferCompleted += A => done.Set();

            transfer.Start();
            Assert.True(done.WaitOne(10000));
            // Reuses the same transfer object. The second Start must run a full transfer again and
            // signal completion again.
            transfer.Start();
            Assert.True(done.WaitOne(10000));

            // 6 = 3 items × 2 runs, so the second run reports every item again instead of skipping
            // the already copied ones.
            Assert.Equal(6, reported);
        }

        [Fact]
        public void PollOfTwoConnectionsReturnsTheDevicesOfBoth()
        {
            // DeviceFinder gets its IConnectionService from this container, so the stub below
            // supplies the finders.
            SOLRELIOContainer container = new SOLRELIOContainer();
            container.RegisterInstance<IConnectionService>(new OneDeviceService());
            DeviceFinder finder = new DeviceFinder(container);
            DeviceIdentifierList found = null;
            AutoResetEvent done = new AutoResetEvent(false);
            finder.DevicePollCompleted += (sender, args) => { found = args.DeviceList; done.Set(); };

            // Two connections, each polled through the stub's Poll, which returns a finder tagged
            // with that connection string.
            finder.PollDevices("local", new List<string> { "COM1", "COM2" });

            Assert.True(done.WaitOne(10000));
            // One device per connection, in the order the connections were given.
            Assert.Equal(new[] { "COM1", "COM2" }, found.Select(D => D.DeviceTag));
        }

        /// <summary>Test connection service whose finder for each connection has found one device, tagged with the connection.</summary>
        private class OneDeviceService : IConnectionService
        {
            /// <summary>
            /// The returned finder already holds its result: one device tagged with
            /// deviceConnectionString.
            /// </summary>
            public StatusCode Poll(string serverUrl, string deviceConnectionString, out IDeviceFinder finder)
            {
                finder = new OneDeviceFinder(deviceConnectionString);
                return StatusCode.Good;
            }
            /// <summary>
            /// The poll test never calls this, and it throws if reached.
            /// </summary>
            public StatusCode ConnectDevice(string serverUrl, string deviceConnectionString, out IDataSourceConnector deviceConnection) { throw new NotSupportedException(); }
            public global::SOLRELIO.Network.IDevice SetupDevice(IDataSource dataSource) { throw new NotSupportedException(); }
        }

        private class OneDeviceFinder : IDeviceFinder
        {
            private readonly string _Tag;
            public OneDeviceFinder(string tag) { _Tag = tag; }
            public void Initialize(NamedProperties connectionProperties) { }
            public void Find() { }
            public void Stop() { }
            public bool IsInProgress() { return false; }
            public int GetTimeRemaining() { return 0; }
            public string GetCurrentPollDevice() { return null; }
            /// <summary>
            /// Each call builds a new one-entry list.
            /// </summary>
            public DeviceIdentifierList GetDeviceList() { return new DeviceIdentifierList { new DeviceIdentity { DeviceTag = _Tag } }; }
        }

        private class Copier : IDeviceDataDownload, IDeviceDataUpload
        {
            public global::SOLRELIO.Network.IDevice Device { get; set; }
            public int GetTotalItemToCollect() { return 0; }
            /// <summary>
            /// Answers every requested item with a Good result under the same name, so no item
            /// fails the transfer.
            /// </summary>
            public StatusCode Read(UploadDownloadItemCollection itemsToRead, out UploadDownloadResultItemCollection result, out DiagnosticInfoCollection diagnosticInfoCollection)
            {
                result = new UploadDownloadResultItemCollection();
                foreach (UploadDownloadItem item in itemsToRead)
                    result.Add(new UploadDownloadResultItem(item.ItemName) { Statuscode = StatusCode.Good });
                diagnosticInfoCollection = new DiagnosticInfoCollection();
                return StatusCode.Good;
            }
            /// <summary>
            /// Writes nothing and returns an empty result with Good status.
            /// </summary>
            public StatusCode Write(UploadDownloadItemCollection itemsToWrite, out UploadDownloadResultItemCollection result, out DiagnosticInfoCollection diagnosticInfoCollection)
            {
                result = new UploadDownloadResultItemCollection();
                diagnosticInfoCollection = new DiagnosticInfoCollection();
                return StatusCode.Good;
            }
        }
    }
}
