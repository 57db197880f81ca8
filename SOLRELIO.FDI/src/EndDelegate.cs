/*
 * Declares a parameterless bool callback, taken by ICallBackTools.GetCallBackDelegate.
 */
namespace SOLRELIO.FDI
{
    public delegate bool EndDelegate();
}
