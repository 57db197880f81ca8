namespace SOLRELIO.FDI
{
    /// <summary>
    /// The comments name the transport used by each connection.
    /// </summary>
    public enum ConnectionType
    {
        MODBUS_RTU = 0, //UIP Modbus RTU
        MODBUS_ASCII,   //UIP Modbus ASCII
        MODBUS_SERVICE, //Service Modbus ASCII

        HART_RS485,     //UIP Hart RS485
        HART_BEL202     //UIP Hart Bel202
    }
}
