namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Progress of a diagnosis test as its progress item holds it.
    /// </summary>
    public enum EnumDiagnosisTestProgress
    {
        TestCompleted = 1
    }
}
