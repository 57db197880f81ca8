// Values of the plug-in, written from their uses.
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
