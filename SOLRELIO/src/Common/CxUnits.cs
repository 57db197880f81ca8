/*
 * Defines shared enumerations for command kind, device mode, converter and port types, access
 * rights, device health and task status, plus integer communication status codes. DataSource
 * stores its communication status as one of these integers, starting at Good, and marks items it
 * could not read or write with Bad.
 */
using System.Linq.Expressions;


using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Core;
using SOLRELIO.Network;

namespace SOLRELIO.Common
{
    #region Enummeration Types
    public enum CommandType
    {
        Read,
        Write
    }
    
    public enum DeviceMode
    {    
        /// <summary>
        /// Each mode is a distinct single bit (1, 2, 4, 8), so modes can be combined and tested
        /// with bitwise operators; for example, Local | Remote gives 5.
        /// </summary>
        Local = 1,
        Stop = 2,
        Remote = 4, 
        Setup = 8,        
    }

    public enum ConverterType
    {
        RS232to485,
        RS232toBell202,
        USBto485,
        USBtoBell202,
    }

    public enum AccessType
    {
        Read,
        Write,
        ReadWrite,
    }
    
    public enum CommPortType
    {
        Serial = 0,
        USB = 1,
        AllPorts = 2,
    }

    public enum DeviceStatusInfo
    {
        Good,
        Failed,
        OffSpec,
        Maintenance,
        Check
    }

    public enum DPITaskStatus
    {   
        NotExist,
        Pending,
        InProgress,
        Stoped,
        Completed,
        Paused,
        Aborted,
        Error
    }

    #endregion

    //
    // Summary:
    //     Conversion values for internal communication status.
    public static class FDAStatusCodes
    {
        /// <summary>
        /// Good is zero and every failure code lies between 5100 and 5112, so any nonzero value in
        /// this set means a failed status.
        /// </summary>
        public const int Good = 0;
        public const int Bad = 5100;
        public const int BadCommunicationError = 5101;
        public const int BadConnectionClosed = 5102;
        public const int BadTypeMismatch = 5103;
        public const int BadConfigurationError = 5104;
        public const int BadCommunicationAbort = 5105;
        public const int BadTimeout = 5106;
        public const int BadUnknownResponse = 5107;
        public const int BadNodeIdInvalid = 5108;
        public const int BadDataLost = 5109;
        public const int BadWriteNotSupported = 5110;
        public const int BadNotWritable = 5111;
        public const int BadExceptionOccured = 5112;
    }
}
