/*
 * HartFrame frame kinds; Long is value zero and HartFrame's default.
 */
namespace SOLRELIO.FDI
{
    public enum HartFrameType
    {
        Long = 0,
        Short,
    }
}
