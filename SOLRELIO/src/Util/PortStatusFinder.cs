/*
 * Builds a status entry for each port on the machine. Each entry is marked free, held by another
 * process, or used by one of this application's registered channels. Port details come from
 * ComPortHelper, falling back to SerialPort.GetPortNames when that yields nothing. The per-port
 * checks run under a static lock. On failure it returns status code 5100, and portStatusList keeps
 * whatever entries were added before the failure.
 */
using System;
using System.Collections.Generic;

using SOLRELIO.Common;
using SOLRELIO.Util;
using SOLRELIO.Network;
using System.IO.Ports; 

namespace SOLRELIO.Util
{
    /// <summary>
    /// Finder Class to Search All Port info in the system.
    /// </summary>
    public class PortStatusFinder
    {
        /// <summary>
        /// Static, so concurrent calls through any instance take turns in the per-port scan.
        /// </summary>
        private static object _Lock = new object();

        /// <summary>
        /// Return the Status of Port in the System.
        /// </summary>
        public StatusCode GetPortStatus(OperationContext context, out PortStatusList portStatusList)
        {
            // A null context throws before any work; past this check the context is not read.
            Guard.ArgumentNotNull(context, "context");
            StatusCode status = StatusCode.Good;

            // Assigned first so the out list is never null, even on the early error returns.
            portStatusList = new PortStatusList();

            // Get the List of Port information.
            List<PortInfo> portInformation = new List<PortInfo>();
            try
            {
                portInformation = ComPortHelper.GetPortInformation();
            }
            catch (Exception ex)
            {
                // In debug builds this assert stops here before logging; in release builds the
                // call is compiled out. The method then returns 5100 with an empty list.
                System.Diagnostics.Debug.Assert(false, ex.Message);
                Log.Error("Error while getting Port information in GetPortStatus", ex);
                status = new StatusCode(5100);
                DiagnosticInfo info = new DiagnosticInfo();
                info.StatusCode = status;
                info.AdditionalInfo = "Error while getting Port information " + ex.Message;
                return status;
            }

            // When the helper gives null or an empty list, each name from SerialPort.GetPortNames
            // becomes a serial-port entry; for example "COM3" gives Name and Description "COM3".
            if (portInformation == null || portInformation.Count == 0)
            {
                portInformation = new List<PortInfo>();
                string[] ports = SerialPort.GetPortNames();
                foreach (string port in ports)
                {
                    PortInfo info = new PortInfo();
                    info.Type = (int)PortType.SerialPort;
                    info.Description = port;
                    info.Name = port;
                    portInformation.Add(info);
                }
            }

            lock (_Lock)
            {
                /// Go through all the Port Information and get the detailes about the port.
                foreach (PortInfo info in portInformation)
                {
                    PortStatus status1 = new PortStatus();
                    status1.Name = info.Name;
                    // Description takes the port name and FriendlyName takes the helper's
                    // description, so for fallback entries both hold the port name.
                    status1.Description = info.Name;
                    status1.FriendlyName = info.Description;
                    status1.PortType = info.Type;

                    bool isInUse = false;
                    // The initial status comes from the helper's in-use check; the channel scan
                    // below can override it.
                    isInUse = ComPortHelper.IsInUse(info.Name);
                    if (isInUse)
                    {
                        status1.Status = (int)PortStatus.PortStatusType.OpenedByOthers;
                    }
                    else
                    {
                        status1.Status = (int)PortStatus.PortStatusType.Available;
                    }

                    try
                    {
                        // Get all the Channels in the System and see if the port is used by any other channel/application.
                        List<IChannel> channels = ObjectRegistry.GetAll<IChannel>();
                        foreach (IChannel channel in channels)
                        {
                            string port;
                            // A channel whose connection properties have a PORT value equal to
                            // this port's name marks the port OpenedByUs, replacing whatever the
                            // in-use check gave.
                            if (channel.ConnectionProperties.TryGetValue("PORT", out port))
                            {
                                if (info.Name == port.ToString())
                                {
                                    status1.Status = (int)PortStatus.PortStatusType.OpenedByUs;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while reading channels ends the whole scan with 5100. Ports
                        // already added stay in the list, and the current port is not added.
                        System.Diagnostics.Debug.Assert(false, ex.Message);
                        Log.Debug("Error while getting Port information ", ex);
                        status = new StatusCode(5100);
                        DiagnosticInfo info1 = new DiagnosticInfo();
                        info1.StatusCode = status;
                        info1.AdditionalInfo = "Error while getting Port information " + ex.Message;
                        return status;
                    }

                    // Added only after all checks, so each entry carries its final status.
                    portStatusList.Add(status1);
                }
            }

            // Still Good here, because every error path has already returned.
            return status;
        }

    }
}
