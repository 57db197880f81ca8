namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Device type the device reports.
    /// </summary>
    public enum HartDeviceType
    {
        Edp300Hart7 = 1
    }
}
