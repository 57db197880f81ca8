/*
 * Error codes: zero for none and 0x1 for a read error.
 */
namespace SOLRELIO.FDI
{
    public enum HartErrorCode
    {
        NoError = 0,
        READ_ERROR = 0x1,
    }
}
