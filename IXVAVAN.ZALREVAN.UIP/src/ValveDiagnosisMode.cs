namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Diagnosis mode written to the device to start a test.
    /// </summary>
    public enum ValveDiagnosisMode
    {
        StepResponseTest = 3,
        ValveSignatureTest = 4,
        SpeedOverPositionTest = 5
    }
}
