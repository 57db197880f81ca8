namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Start value of the result item of a test, selected or not (numbered as <see cref="TestResults"/>).
    /// </summary>
    public enum ValveSeatTestStatus
    {
        NotSelected = 0,
        NotStarted = 4
    }
}
