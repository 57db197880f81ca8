namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Pass and fail values of a test result the device holds (numbered as <see cref="TestResults"/>).
    /// </summary>
    public enum DeviceUkeyValuesEnum
    {
        TestPassed = 1,
        TestFailed = 2
    }
}
