namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Result of a manual test as its result item holds it (numbered as <see cref="TestResults"/>; 5 while it runs).
    /// </summary>
    public enum ButterflyTestResult
    {
        Aborted = 3,
        NotExecuted = 4,
        InProgress = 5
    }
}
