/*
 * Names four access kinds: plain or raw, each as read or write.
 */
namespace SOLRELIO.FDI
{
    public enum AccessType
    {
        Read = 0,
        Write = 1,
        RawRead = 2,
        RawWrite = 3,    
    }
}
