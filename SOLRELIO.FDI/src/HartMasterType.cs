/*
 * Master kinds; HartFrame sets address bit 0x80 only for PrimaryMaster.
 */
namespace SOLRELIO.FDI
{
    public enum HartMasterType
    {
        PrimaryMaster = 0x01,
        SecondaryMaster = 0
    }
}
