namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Result a diagnosis test ends with when it fails or is aborted (numbered as <see cref="TestResults"/>).
    /// </summary>
    public enum EnumDiagnosisResult
    {
        Failure = 2,
        NotTested = 3
    }
}
