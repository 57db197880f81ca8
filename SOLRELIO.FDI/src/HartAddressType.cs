/*
 * Names the two HART address widths, Short and Long.
 */
namespace SOLRELIO.FDI
{
    public enum HartAddressType
    {
        Short = 0,
        Long = 1,
    }
}
