// Tests of 004's HartFrame: packing a HART master request and unpacking it again, with the
// checksum, for the short (polling address) and the long (unique identifier) address; a frame
// cut before its check byte is a checksum error, and a clone packs the same frame.
using System.Linq;
using SOLRELIO.FDI;
using Xunit;

namespace ZALREVAN.Tests.FDI
{
    public class HartFrameTests
    {
        // The frame type stays at its default (Long): the delimiter decides the address. The long
        // address keeps 6 bits of the manufacturer id and 3 bytes of the device id.
        [Theory]
        [InlineData(HartDelimiter.MasterToSlave, 0x81L, "FFFFFFFFFF" + "02" + "81" + "21" + "02" + "0200" + "A2")]
        [InlineData(HartDelimiter.MasterToSlaveLong, 0xA60B123456L, "FFFFFFFFFF" + "82" + "A60B123456" + "21" + "02" + "0200" + "7E")]
        public void PacksAndUnpacksWithChecksum(HartDelimiter delimiter, long address, string expectedHex)
        {
            HartFrame frame = new HartFrame()
            {
                Delimiter = delimiter,
                MasterType = HartMasterType.PrimaryMaster,
                PollingAddress = 1,
                ManufactureID = 0xE6,
                DeviceTypeCode = 0x0B,
                DeviceID = 0x7F123456,
                Command = 33,
                Data = new byte[] { 2, 0 },
            };

            HartFrame clone = (HartFrame)frame.Clone();
            byte[] packed = frame.Pack(HartMasterType.PrimaryMaster);
            Assert.Equal(expectedHex, string.Concat(packed.Select(b => b.ToString("X2"))));
            Assert.Equal(packed, clone.Pack(HartMasterType.PrimaryMaster));

            HartFrame truncated = new HartFrame();
            truncated.Unpack(packed.Skip(frame.PreampleCount).Take(packed.Length - frame.PreampleCount - 1).ToArray());
            Assert.True(truncated.CheckSumError);

            HartFrame unpacked = new HartFrame();
            unpacked.Unpack(packed.Skip(frame.PreampleCount).ToArray());
            Assert.False(unpacked.CheckSumError);
            Assert.Equal(address, unpacked.Address);
            Assert.Equal(33, unpacked.Command);
            Assert.Equal(new byte[] { 2, 0 }, unpacked.Data);

            packed[packed.Length - 2] ^= 0x01;
            HartFrame corrupted = new HartFrame();
            corrupted.Unpack(packed.Skip(frame.PreampleCount).ToArray());
            Assert.True(corrupted.CheckSumError);
        }

        [Fact]
        public void PacksAnExpandedCommandAsTwoBytesAfter31()
        {
            HartFrame frame = new HartFrame() { Delimiter = HartDelimiter.MasterToSlave, PollingAddress = 1, Command = 862, Data = new byte[] { 7 } };

            byte[] packed = frame.Pack(HartMasterType.PrimaryMaster);

            Assert.Equal("FFFFFFFFFF" + "02" + "81" + "1F" + "03" + "035E" + "07" + "C5", string.Concat(packed.Select(b => b.ToString("X2"))));
        }

        [Fact]
        public void PackTakesTheMasterTypeFromItsArgument()
        {
            HartFrame frame = new HartFrame() { Delimiter = HartDelimiter.MasterToSlave, PollingAddress = 1 };

            Assert.Equal(0x81, frame.Pack(HartMasterType.PrimaryMaster)[frame.PreampleCount + 1]);
        }
    }
}
