// Stand-in for the FDI host and device (a plain test and demo host, not the real host program):
// HART direct access. A transfer of
// <TransferSendData xmlns="http://HCF/2012/FDI/PROFILE/HART" COMMAND="n" REQUEST="hex"> is
// answered with <TransferResultData xmlns="http://HCF/2012/FDI/PROFILE/HART" COMMAND="n" REPLY="hex"/>,
// whose REPLY is the data set up for command n.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Fdi.DeviceAccess;

namespace Fdi.StandIn
{
    /// <summary>
    /// Answers HART command transfers with the reply data set up by <see cref="SetCommandResponse"/>
    /// and records every transfer. A transfer needs direct access to be open (InitDirectAccess);
    /// a command with no reply set up fails with FdiUnexpectedErrorException. Created by
    /// <see cref="StandInDeviceAccess"/>.
    /// </summary>
    public class StandInDirectAccess : IDirectAccess
    {
        /// <summary>XML namespace of the HART transfer elements.</summary>
        public const string HartNamespace = "http://HCF/2012/FDI/PROFILE/HART";

        private readonly object _sync = new object();
        private readonly StandInDeviceAccess _owner;
        private readonly Dictionary<int, byte[]> _responses = new Dictionary<int, byte[]>();
        private readonly List<StandInTransfer> _transfers = new List<StandInTransfer>();
        private bool _isOpen;

        internal StandInDirectAccess(StandInDeviceAccess owner)
        {
            _owner = owner;
        }

        /// <summary>Every transfer received so far, in order (also those that failed).</summary>
        public IList<StandInTransfer> Transfers
        {
            get
            {
                lock (_sync)
                {
                    return _transfers.ToArray();
                }
            }
        }

        /// <summary>True while direct access is open.</summary>
        public bool IsOpen
        {
            get
            {
                lock (_sync)
                {
                    return _isOpen;
                }
            }
        }

        /// <summary>Sets the reply data for a command; null removes it.</summary>
        /// <param name="command">The command number.</param>
        /// <param name="data">The reply bytes.</param>
        public void SetCommandResponse(int command, byte[] data)
        {
            lock (_sync)
            {
                if (data == null)
                {
                    _responses.Remove(command);
                }
                else
                {
                    _responses[command] = (byte[])data.Clone();
                }
            }
        }

        /// <summary>Starts opening direct access; opening it again while open is allowed.</summary>
        public IAsyncResult BeginInitDirectAccess(string parameters, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("InitDirectAccess", () => SetOpen(true), callback, asyncState);
        }

        /// <summary>Ends opening direct access.</summary>
        public void EndInitDirectAccess(IAsyncResult asyncResult)
        {
            StandInAsyncResult.End<object>(asyncResult, "InitDirectAccess");
        }

        /// <summary>Starts a transfer of one HART command.</summary>
        public IAsyncResult BeginTransfer(string sendData, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("Transfer", () => Transfer(sendData), callback, asyncState);
        }

        /// <summary>Ends a transfer and returns the TransferResultData XML.</summary>
        public string EndTransfer(IAsyncResult asyncResult)
        {
            return StandInAsyncResult.End<string>(asyncResult, "Transfer");
        }

        /// <summary>Starts closing direct access; the flag is ignored.</summary>
        public IAsyncResult BeginExitDirectAccess(bool exitOption, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("ExitDirectAccess", () => SetOpen(false), callback, asyncState);
        }

        /// <summary>Ends closing direct access.</summary>
        public void EndExitDirectAccess(IAsyncResult asyncResult)
        {
            StandInAsyncResult.End<object>(asyncResult, "ExitDirectAccess");
        }

        private object SetOpen(bool open)
        {
            lock (_sync)
            {
                _isOpen = open;
            }

            return null;
        }

        private string Transfer(string sendData)
        {
            XElement request;
            try
            {
                request = XElement.Parse(sendData);
            }
            catch (Exception e)
            {
                throw new FdiUnexpectedErrorException("The transfer data is not XML.", e);
            }

            XNamespace ns = HartNamespace;
            XAttribute commandAttribute = request.Attribute("COMMAND");
            int command;
            if (request.Name != ns + "TransferSendData" || commandAttribute == null
                || !int.TryParse(commandAttribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out command))
            {
                throw new FdiUnexpectedErrorException("Expected <TransferSendData xmlns=\"" + HartNamespace + "\" COMMAND=\"n\" REQUEST=\"hex\">.");
            }

            XAttribute requestAttribute = request.Attribute("REQUEST");
            byte[] requestData = FromHex(requestAttribute == null ? string.Empty : requestAttribute.Value);

            byte[] reply;
            lock (_sync)
            {
                _transfers.Add(new StandInTransfer(command, requestData));
                if (!_isOpen)
                {
                    throw new FdiUnexpectedErrorException("Direct access is not open.");
                }

                if (!_responses.TryGetValue(command, out reply))
                {
                    throw new FdiUnexpectedErrorException("The device has no reply for command " + command + ".");
                }
            }

            XElement result = new XElement(
                ns + "TransferResultData",
                new XAttribute("COMMAND", command.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("REPLY", string.Concat(reply.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)))));
            return result.ToString(SaveOptions.DisableFormatting);
        }

        private static byte[] FromHex(string hex)
        {
            if (hex.Length % 2 != 0)
            {
                throw new FdiUnexpectedErrorException("REQUEST has an odd number of hex digits.");
            }

            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out data[i]))
                {
                    throw new FdiUnexpectedErrorException("REQUEST is not hex.");
                }
            }

            return data;
        }
    }

    /// <summary>One HART command received by <see cref="StandInDirectAccess"/>.</summary>
    public class StandInTransfer
    {
        /// <summary>Creates the record.</summary>
        /// <param name="command">The command number.</param>
        /// <param name="request">The request bytes.</param>
        public StandInTransfer(int command, byte[] request)
        {
            Command = command;
            Request = request;
        }

        /// <summary>The command number (COMMAND).</summary>
        public int Command { get; private set; }

        /// <summary>The request bytes (REQUEST, decoded from hex).</summary>
        public byte[] Request { get; private set; }
    }
}
