/*
 * HART delimiter bytes: each long form is its short form plus bit 0x80, followed by two masks.
 */
namespace SOLRELIO.FDI
{
    public enum HartDelimiter : byte
    {
        BurstFrame = 0x01,
        MasterToSlave = 0x02,
        SlaveToMaster = 0x06,

        BurstFrameLong = 0x81,
        MasterToSlaveLong = 0x82,
        SlaveToMasterLong = 0x86,
        ShortFrameMask = 0x07,
        LongFrameMask = 0x80,
    }
}
