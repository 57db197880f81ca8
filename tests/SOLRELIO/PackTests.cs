// Tests of 002's packing of command parameters (Parameter.Pack/Unpack and PackUtil), big-endian and HART packed ASCII.
using System;
using SOLRELIO.Core;
using SOLRELIO.Util;
using Xunit;

namespace ZALREVAN.Tests.SOLRELIO
{
    public class PackTests
    {
        /// <summary>
        /// Values are packed big-endian. 305419896 = 0x12345678, -2 in 24 bits is FFFFFE, 1.5 as an
        /// IEEE 754 single is 3FC00000, and the 8 characters of packed ASCII × 6 bits = 48 bits = 6
        /// bytes.
        /// </summary>
        [Theory]
        [InlineData("Int16", 2, "-2", "FFFE")]
        [InlineData("Int32", 4, "305419896", "12345678")]
        [InlineData("Int32", 4, "-2", "FFFFFFFE")]
        [InlineData("Int24", 3, "-2", "FFFFFE")]
        [InlineData("UInt32", 4, "4023233417", "EFCDAB89")]
        [InlineData("Float", 4, "1.5", "3FC00000")]
        [InlineData("Packed", 6, "ABCD1234", "0420C4C72CF4")]
        public void ParameterPacksAndUnpacks(string dataType, int length, string value, string hex)
        {
            Parameter parameter = new Parameter("p", dataType, length) { Value = value };
            Assert.Equal(hex, BitConverter.ToString(parameter.Pack()).Replace("-", ""));
            // Parameter.Pack and PackUtil.Pack must give the same bytes.
            Assert.Equal(hex, BitConverter.ToString(PackUtil.Pack(parameter)).Replace("-", ""));

            // Round trip: unpacking the packed bytes must give the original value text back,
            // through both APIs.
            parameter.Unpack(parameter.Pack());
            Assert.Equal(value, parameter.Value.ToString());
            Assert.Equal(value, PackUtil.Unpack(PackUtil.Pack(parameter), parameter).ToString());
        }

        [Fact]
        public void BitParameterClearsAndReadsBitsOfAWord()
        {
            // Value false clears bit 1 of the word: 0x0F (1111) becomes 0x0D (1101).
            Parameter bit = new Parameter("b", "Bit", 2) { BitPosition = 1, ProcessItemValue = 0x0F, Value = false };
            bit.Pack();
            Assert.Equal(0x0D, bit.ProcessItemValue);

            bit = new Parameter("b", "Bit", 2) { BitPosition = 8 };
            // Bytes 01 00 read big-endian are 0x0100, so bit 8 is set and the value is true.
            bit.Unpack(new byte[] { 0x01, 0x00 });
            Assert.Equal(true, bit.Value);
        }

        [Fact]
        public void ByteOfAWordWithoutBitmaskIsTheWholeWord()
        {
            // Without a bitmask, packing replaces the whole word 0xF0 with 5 instead of merging
            // bits into it.
            Parameter part = new Parameter("p", "Byte", 1) { ProcessItemName = "w", ProcessItemValue = 0xF0, Value = "5" };
            part.Pack();
            Assert.Equal(5, part.ProcessItemValue);
        }

        [Fact]
        public void Int8UnpacksSigned()
        {
            // -1 packs to one byte and must unpack as -1, not 255.
            Parameter parameter = new Parameter("p", "Int8", 1) { Value = "-1" };
            parameter.Unpack(parameter.Pack());
            Assert.Equal("-1", parameter.Value.ToString());
        }
    }
}
