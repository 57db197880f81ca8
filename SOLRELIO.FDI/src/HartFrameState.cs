/*
 * Steps HartFrame.Unpack moves through, in this order, ending at Ready.
 */
namespace SOLRELIO.FDI
{
    public enum HartFrameState
    {
        None = 0,
        Preample,
        Delimiter,
        Address,
        Command,
        ByteCount,
        Status,
        Data,
        CheckByte,
        Ready
    }
}
