/*
 * TestResults gives integer codes 0 to 4 for a test's state, and TypesOfTest gives the string
 * identifier of each test kind. Both are compile-time constants, so changes reach other assemblies
 * only after they are rebuilt.
 */
namespace ZALREVAN_UIP.Control
{
    public class TestResults
    {
        // To denote the Test results
        public const int NOT_SELECTED = 0;
        public const int PASSED = 1;
        public const int FAILED = 2;
        public const int ABORTED = 3;
        public const int SELECTED = 4;
    }

    public class TypesOfTest
    {
        public const string VALVESIGNATURE = "ValveSignatureTest";
        public const string STEPRESPONSE = "StepResponseTest";
        public const string SPEEDOVERPOSITION = "SpeedOverPositionTest";
        public const string LEAKAGE = "LekageTest";
        public const string VALVESEAT = "ValveSeatTest";
    }
}
