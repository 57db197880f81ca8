namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Result of a test as the result items hold it (numbered as <see cref="TestResults"/>).
    /// </summary>
    public enum TestStatus
    {
        NotSelected = 0,
        Passed = 1,
        Failed = 2,
        Aborted = 3,
        NotStarted = 4
    }
}
