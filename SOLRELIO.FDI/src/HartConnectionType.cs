/*
 * Lists HART link kinds: NONE, RS_485, BEL_202 and their _SIM forms.
 */
namespace SOLRELIO.FDI
{
    public enum HartConnectionType
    {
        NONE = 0,
        RS_485,
        BEL_202,
        RS_485_SIM,
        BEL_202_SIM,
    }
}
