using System;

namespace SOLRELIO.Util
{
    /// <summary>
    /// Port types stored in <see cref="PortInfo.Type"/> as plain ints.
    /// </summary>
    public static class PortType
    {
        public const Int32 SERIAL = 0;
        public const Int32 USB = 1;
        public const Int32 SerialPort = SERIAL;
    }
}
