/*
 * Integer codes 0 to 4 for a test's state: not selected, passed, failed, aborted and selected.
 */
namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Constanting for Test results
    /// </summary>
    public class TestResults
    {
        public const int NOT_SELECTED = 0x00;
        public const int PASSED = 0x01;
        public const int FAILED = 0x02;
        public const int ABORTED = 0x03;
        public const int SELECTED = 0x04;
    }
}
