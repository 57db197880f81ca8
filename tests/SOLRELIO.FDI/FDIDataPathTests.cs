// Tests of 004's data path on the stand-in FDI host: FDIDataSource -> DDCommand / ReadCommand ->
// FDIChannelMaster (its queue and worker thread) -> the stand-in device, and the DD configuration
// (tests/Data/FDI/DDConfiguration.xml) that maps item names to DD variables and HART commands.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Fdi.DeviceAccess;
using Fdi.StandIn;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.FDI;
using SOLRELIO.Network;
using Xunit;
using StatusCode = SOLRELIO.Common.StatusCode;

namespace ZALREVAN.Tests.FDI
{
    public class FDIDataPathTests : IDisposable
    {
        private readonly StandInDeviceAccess _Device = new StandInDeviceAccess();
        /// <summary>
        /// This field is not readonly because the shipped-configuration test replaces it with a
        /// source that loads another DD file.
        /// </summary>
        private FDIDataSource _Source = new FDIDataSource("test");
        /// <summary>
        /// The tests keep this channel so they can build a DDCommand on it or send a raw frame
        /// through it.
        /// </summary>
        private readonly PollingChannelMaster _Channel;

        public FDIDataPathTests()
        {
            // The path is set before Initialize below and is resolved under the test run's base
            // directory.
            _Source.DDConfigurationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "FDI", "DDConfiguration.xml");
            _Channel = new PollingChannelMaster(_Device);
            _Source.Initialize(_Channel);
        }

        public void Dispose()
        {
            // If a test has replaced _Source, this stops the replacement; that test stops the
            // first source itself.
            _Source.Stop();
        }

        [Fact]
        public void DDConfigurationMapsItemsToVariablesAndReadCommands()
        {
            DDConfiguration dd = _Source.DDConfiguration;

            // PV maps to the DD variable PV_VAR and has no read command (an empty name), while
            // Slot0Value is read through Cmd33.
            Assert.Equal("PV_VAR", dd.DDItemCollection.Single(i => i.Name == "PV").VarName);
            Assert.Equal("Cmd33", dd.GetReadCommandNameForItem("Slot0Value"));
            Assert.Equal(string.Empty, dd.GetReadCommandNameForItem("PV"));
        }

        [Theory]
        [InlineData("PV,Slot0Value")]
        [InlineData("Slot0Value")]
        public void ReadsDDVariableAndHartCommandItems(string names)
        {
            // Both items are expected to give 12.5: PV comes from this variable and Slot0Value
            // from the command 33 reply set up on the next line.
            _Device.SetValue("PV_VAR", 12.5f);
            _Device.SetCommandResponse(33, new byte[] { 0, 0, 2, 39, 0x41, 0x48, 0x00, 0x00 });

            ItemValueResult[] values;
            StatusCode status = Read(out values, names.Split(','));

            Assert.True(StatusCode.IsGood(status), status.ToString());
            Assert.All(values, v => Assert.Equal(12.5f, v.Value));
            StandInTransfer transfer = _Device.Direct.Transfers.Single();
            Assert.Equal(33, transfer.Command);
            Assert.Equal(new byte[] { 2, 0 }, transfer.Request);
        }

        [Fact]
        public void ReadsTrendBufferItemsPastValueBuffer198OnTheShippedDDConfiguration()
        {
            // The field is reassigned below, so the first source must be stopped here; Dispose
            // only stops the new one.
            _Source.Stop();
            // Assembly.CodeBase is a URI, so it goes through Uri.LocalPath to get a folder path;
            // the DD file lies under Repositories in that folder.
            _Source = new FDIDataSource("shipped") { DDConfigurationPath = Path.Combine(Path.GetDirectoryName(
                new Uri(typeof(IXVAVAN.ZALREVAN.UIP.ApplicationViewModel).Assembly.CodeBase).LocalPath), "Repositories", "ZALREVAN.DD.xml") };
            _Source.Initialize(new PollingChannelMaster(_Device));
            string[] names = { "valueBuffer199", "valueBuffer3500", "valueBuffer6999" };
            for (int index = 0; index < names.Length; index++)
            {
                // Each name gets a different number (1, 2, 3), so the ordered check below also
                // shows that each result came from its own variable.
                _Device.SetValue(names[index], index + 1);
            }

            ItemValueResult[] values;
            StatusCode status = Read(out values, names);

            Assert.True(StatusCode.IsGood(status), status.ToString());
            Assert.Equal(new object[] { 1, 2, 3 }, values.Select(v => v.Value));
        }

        [Fact]
        public void ReadOfItemOnlyInAWriteCommandReplyFails()
        {
            ItemValueResult[] values;
            StatusCode status = Read(out values, "PV", "UpperRange");

            Assert.False(StatusCode.IsGood(status));
            // The second result is UpperRange, which is expected to fail with code 5104 while the
            // overall status is bad.
            Assert.Equal(5104, values[1].StatusCode.Code);
        }

        [Fact]
        public void ReadReportsBadStatusOfTheDevice()
        {
            _Device.SetStatus("PV_VAR", Fdi.DeviceAccess.StatusCode.BadCommunicationError);

            ItemValueResult[] values;
            StatusCode status = Read(out values, "PV");

            Assert.False(StatusCode.IsGood(status));
            // The device's status enum value is expected to be passed through as an int through an
            // unchecked cast, and its name to be used as the message.
            Assert.Equal(unchecked((int)Fdi.DeviceAccess.StatusCode.BadCommunicationError), values[0].StatusCode.Code);
            Assert.Equal("BadCommunicationError", values[0].StatusCode.Message);
        }

        // The first row reads two DD variables, the second a DD variable and a HART command item.
        [Theory]
        [InlineData("PV,SP")]
        [InlineData("PV,Slot0Value")]
        public void ReadWithAFailingItemFailsAndKeepsTheGoodItemGood(string names)
        {
            _Device.SetStatus("PV_VAR", Fdi.DeviceAccess.StatusCode.BadCommunicationError);
            _Device.SetValue("SP_VAR", 1f);
            _Device.SetCommandResponse(33, new byte[] { 0, 0, 2, 39, 0x41, 0x48, 0x00, 0x00 });
            ItemValueResult[] values;
            ItemValueResultCollection collection;
            DiagnosticInfoCollection diagnostics;
            ItemCollection items = new ItemCollection { new Item("PV"), new Item(names.Split(',')[1]) };

            // PV fails on the device, but the second item is expected to keep its good status. The
            // overall status must be bad here, and also from the collection Read and from a
            // DDCommand built directly on the same channel.
            Assert.False(StatusCode.IsGood(Read(out values, names.Split(','))));
            Assert.True(StatusCode.IsGood(values[1].StatusCode), values[1].StatusCode.ToString());
            Assert.False(StatusCode.IsGood(_Source.Read(new OperationContext(), items, out collection, out diagnostics)));
            Assert.False(StatusCode.IsGood(new DDCommand(_Source, _Channel).Read(new OperationContext(), items, out collection, out diagnostics)));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WritesDDVariableToTheDevice(bool collectionOverload)
        {
            _Device.SetValue("SP_VAR", 0f);
            ItemValueCollection items = new ItemValueCollection { new ItemValue("SP", 42.5f) };
            ItemResult[] results = new ItemResult[1];
            DiagnosticInfo[] diagnostics = new DiagnosticInfo[1];
            ItemResultCollection resultCollection;
            DiagnosticInfoCollection diagnosticCollection;

            // Both Write overloads must store the value on the device and leave the device
            // unlocked afterwards.
            StatusCode status = collectionOverload
                ? _Source.Write(new OperationContext(), items, out resultCollection, out diagnosticCollection)
                : _Source.Write(new OperationContext(), items, ref results, ref diagnostics);

            Assert.True(StatusCode.IsGood(status), status.ToString());
            Assert.Equal(42.5f, _Device.GetValue("SP_VAR"));
            Assert.False(_Device.Locks.IsLocked);
        }

        [Fact]
        public void FailedWriteReleasesTheDeviceLock()
        {
            WriteResponse response = null;

            // The stand-in host refuses an empty write list when the write ends.
            new FDIWriteHelper(_Device).StartWrite(new Fdi.FdiList<WriteSpecifier>(), r => response = r);

            // The callback may run on another thread, so the test polls for up to 5000 ms instead
            // of expecting the response at once.
            Assert.True(SpinWait.SpinUntil(() => response != null, 5000));
            Assert.NotNull(response.Exception);
            Assert.False(_Device.Locks.IsLocked);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void HartCommandTransferReleasesTheDeviceLock(bool deviceAnswers)
        {
            if (deviceAnswers)
            {
                _Device.SetCommandResponse(33, new byte[] { 0, 0, 2, 39, 0x41, 0x48, 0x00, 0x00 });
            }

            ItemValueResult[] values;
            Assert.Equal(deviceAnswers, StatusCode.IsGood(Read(out values, "Slot0Value")));

            Assert.Single(_Device.Direct.Transfers);
            Assert.False(_Device.Locks.IsLocked);
            Assert.False(_Device.Direct.IsOpen);
        }

        [Fact]
        public void TransferThatCannotStartCompletesAsBad()
        {
            // A frame without data cannot be turned into a transfer request.
            IAsyncResult result = _Channel.ReadDataBytes(new HartFrame() { Command = 33 });

            // The result must already be complete when ReadDataBytes returns, because no transfer
            // was started.
            Assert.True(result.IsCompleted);
            Assert.False(StatusCode.IsGood(((FDIAsyncQueryResult)result).Response.StatusCode));
        }

        [Fact]
        public void WriteOfItemWithoutDDEntryFails()
        {
            ItemValueCollection items = new ItemValueCollection { new ItemValue("Unknown", 1f) };
            ItemResult[] results = new ItemResult[1];
            DiagnosticInfo[] diagnostics = new DiagnosticInfo[1];

            Assert.False(StatusCode.IsGood(_Source.Write(new OperationContext(), items, ref results, ref diagnostics)));
            // An item name with no DD entry is expected to fail with code 5100.
            Assert.Equal(5100, results[0].StatusCode.Code);
        }

        [Fact]
        public void CollectionWriteKeepsTheFailureOfAnItemWithoutDDEntry()
        {
            _Device.SetValue("SP_VAR", 0f);
            ItemResultCollection results;
            DiagnosticInfoCollection diagnostics;

            _Source.Write(new OperationContext(), new ItemValueCollection { new ItemValue("SP", 42.5f), new ItemValue("Unknown", 1f) }, out results, out diagnostics);

            // A failing item must not spoil the SP result, and Unknown must keep its own failure
            // code in the collection result.
            Assert.True(StatusCode.IsGood(results["SP"].StatusCode));
            Assert.Equal(5100, results["Unknown"].StatusCode.Code);
        }

        [Fact]
        public void WriteOfAValueThatDoesNotParseAsItsTypeIsRejected()
        {
            _Device.SetValue("SP_VAR", 7f);
            ItemResultCollection results;
            DiagnosticInfoCollection diagnostics;

            Assert.False(StatusCode.IsGood(_Source.Write(new OperationContext(), new ItemValueCollection { new ItemValue("SP", "abc") }, out results, out diagnostics)));
            // The value "abc" does not parse as SP's type, so it is rejected and the device keeps
            // its earlier 7.
            Assert.Equal(7f, _Device.GetValue("SP_VAR"));
        }

        [Fact]
        public void WriteCommandIsNotSentWhenItsOtherRequestParameterCannotBeRead()
        {
            // Command 33, which reads Slot0Value, has no reply; command 36 has one.
            _Device.SetCommandResponse(36, new byte[] { 0, 0 });
            ItemResultCollection results;
            DiagnosticInfoCollection diagnostics;

            // Cmd36 needs another request parameter, which is read through command 33. That
            // command has no reply, so command 36 must never reach the device.
            StatusCode status = _Source.DDConfiguration.GetCommandByName("Cmd36").Write(new OperationContext(),
                new ItemValueCollection { new ItemValue("Trim", 1.5f) }, out results, out diagnostics);

            Assert.False(StatusCode.IsGood(status));
            Assert.DoesNotContain(_Device.Direct.Transfers, t => t.Command == 36);
        }

        [Fact]
        public void ReadThatCannotStartReportsItsErrorToTheCaller()
        {
            ReadResponse response = null;

            new FDIReadHelper(new NoDeviceModelAccess(_Device)).StartRead(new Fdi.FdiList<ReadSpecifier>(),
                AttributeType.AttributeBasic, r => response = r);

            // The response is checked right after StartRead returns, so the start error must be
            // reported through the callback before that call returns.
            Assert.NotNull(response);
            Assert.NotNull(response.Exception);
        }

        /// <summary>A device access whose device model is gone, so BeginRead cannot start.</summary>
        private class NoDeviceModelAccess : IDeviceAccess
        {
            private readonly IDeviceAccess _Device;
            public NoDeviceModelAccess(IDeviceAccess device) { _Device = device; }
            public IDeviceModel DeviceModel { get { return null; } }
            public IAccessControl AccessControl { get { return _Device.AccessControl; } }
            public IDirectAccess DirectAccess { get { return _Device.DirectAccess; } }
        }

        private StatusCode Read(out ItemValueResult[] values, params string[] names)
        {
            // The items are added in the order of names, so values[i] belongs to names[i]; the
            // diagnostics output is not used.
            ItemCollection items = new ItemCollection();
            foreach (string name in names)
            {
                items.Add(new Item(name));
            }

            DiagnosticInfo[] diagnostics;
            return _Source.Read(new OperationContext(), items, out values, out diagnostics);
        }
    }
}
