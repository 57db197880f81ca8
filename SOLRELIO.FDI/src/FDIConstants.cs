/*
 * Holds a two-entry default value table that ReadCommand reads by position.
 */
namespace SOLRELIO.FDI
{
    public static class FDIConstants
    {
        public static int[] Value = { 0, 0 };
    }
}
