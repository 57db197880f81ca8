namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// HART unit codes of the pressure values.
    /// </summary>
    public enum DeviceUnitCodeEnum
    {
        PressureBar = 7
    }
}
