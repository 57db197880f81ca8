using System;
using Fdi;
using Fdi.DeviceAccess;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// base class to store the result of the call
    /// </summary>
    public abstract class Response
    {
        /// <summary>
        /// Any occurred exception (if a exception occurred, it is passed to the calling object)
        /// </summary>
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// class to store the read results of the read call
    /// </summary>
    public class ReadResponse : Response
    {
        /// <summary>
        /// Read results of reading the requested data
        /// </summary>
        public FdiList<ReadResult> ReadResults { get; set; }
    }
    
}
