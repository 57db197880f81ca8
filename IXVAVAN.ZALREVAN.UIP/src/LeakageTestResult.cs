namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Result of the leakage test as its result item holds it (numbered as <see cref="TestResults"/>; 5 while it runs).
    /// </summary>
    public enum LeakageTestResult
    {
        Success = 1,
        Fail = 2,
        Stopped = 3,
        Progressing = 5
    }
}
