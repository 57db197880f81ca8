namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// User mode written to the device; the service mode runs the diagnosis tests.
    /// </summary>
    public enum UserMode
    {
        Service = 19
    }
}
