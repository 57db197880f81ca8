/*
 * Queries Windows through P/Invoke about serial ports. GetPortInformation walks the present
 * devices of the "Ports" setup class, reads each device's PortName from its registry key, keeps
 * names beginning with COM and labels each one serial or USB from its device description. IsInUse
 * tests whether a port can be opened with exclusive read/write access. Both catch any exception,
 * assert in debug builds, log it and return a default value instead of throwing.
 */
using System;

#region MicroLink code

using System.Collections.Generic;

using System.Runtime.InteropServices;

using System.Diagnostics;

using System.Text;

namespace SOLRELIO.Util
{
    
 
    public class ComPortHelper
    {

        /// <summary>
        /// Read and write access are combined in IsInUse, so a port counts as free only if both can
        /// be obtained.
        /// </summary>
        private const UInt32 GENERIC_READ = 0x80000000;

        private const UInt32 GENERIC_WRITE = 0x40000000;

        private const UInt32 OPEN_EXISTING = 0x03;

        private const int INVALID_HANDLE_VALUE = -1;


        /// <summary>
        /// Limits enumeration to devices that are currently present in the system.
        /// </summary>
        private const int DIGCF_PRESENT = 0x00000002;

        private const int SPDRP_DEVTYPE = 0x0000000C; // DeviceType (R/W)
        private const int MAX_DEV_LEN = 1000;

        /// <summary>
        /// Managed layout of the Win32 SP_DEVINFO_DATA; cbSize must be filled in before the
        /// enumeration call.
        /// </summary>
        private struct SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid ClassGuid;
            public int DevInst;
            public UInt64 Reserved;
        };

        private const int SPDRP_DEVICEDESC = 0x00000000; // DeviceDesc (R/W)

        private const int DICS_FLAG_GLOBAL = 0X00000001;

        private const int DICS_FLAG_CONFIGSPECIFIC = 0X00000002;

        private const int DICS_FLAG_CONFIGGENERAL = 0X00000004;

        private const int DIREG_DEV = 0X00000001;

        private const int DIREG_DRV = 0X00000002;

        private const int DIREG_BOTH = 0X00000004;

        /// <summary>
        /// Registry keys are opened for reading values only.
        /// </summary>
        private const int KEY_QUERY_VALUE      = 0X000001;

        private const int KEY_SET_VALUE        = 0X000002;

        private const int KEY_CREATE_SUB_KEY   = 0X000004;
        
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError=true)]

        private static extern IntPtr CreateFile(String filename, UInt32 access, UInt32 sharemode, UInt32 security_attributes, UInt32 creation, UInt32 flags, UInt32 template);

        [DllImport("kernel32.dll", SetLastError = true)]

        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]

        private static extern bool SetupDiGetDeviceRegistryProperty(IntPtr DeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData, UInt32 Property, out UInt32 PropertyRegDataType, StringBuilder lpData, UInt32 PropertyBufferSize, out UInt32 RequiredSize);

        [DllImport("setupapi.dll")]

        private static extern IntPtr SetupDiGetClassDevs(ref Guid ClassGuid, UInt32 Enumerator, IntPtr hwndParent, UInt32 Flags);

        [DllImport("setupapi.dll")]

        private static extern bool SetupDiClassGuidsFromName(string ClassName, [Out] Guid[] ClassGuidList, int ClassGuidListSize, out int RequiredSize);

        [DllImport("setupapi.dll")]

        private static extern bool SetupDiEnumDeviceInfo(IntPtr devInfoHandle, int MemberIndex, out SP_DEVINFO_DATA DeviceInfoData);

        [DllImport("setupapi.dll")]

        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        [DllImport("setupapi.dll")]
        
        private static extern IntPtr SetupDiOpenDevRegKey(IntPtr DeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData, UInt32 Scope, UInt32 HwProfile, UInt32 KeyType, UInt32 samDesired);

        [DllImport("advapi32.dll", SetLastError=true, CharSet=CharSet.Unicode)]

        private static extern int RegQueryValueEx(IntPtr hKey, String lpValueName, int lpReserved, out UInt32 lpType, StringBuilder lpData, ref UInt32 lpcbData);

        [DllImport("advapi32.dll", SetLastError=true)]
 
        private static extern int RegCloseKey(IntPtr hKey);

        /// <summary>
        /// Returns one PortInfo per COM port found. An empty list means there is no Ports class, no
        /// matching device, or an exception came early.
        /// </summary>
        public static List<PortInfo> GetPortInformation()
        {
            List<PortInfo> ret = new List<PortInfo>();

            try
            {
                // First call with an empty list only reports how many GUIDs the "Ports" class name
                // maps to; zero means nothing to enumerate.
                int guidSize = 0;
                Guid[] guidlist = null;
                SetupDiClassGuidsFromName("Ports", guidlist, 0, out guidSize);
                if (guidSize == 0)
                {
                    return ret;
                }

                // Second call fills a list of the reported size.
                guidlist = new Guid[guidSize];
                SetupDiClassGuidsFromName("Ports", guidlist, guidSize, out guidSize);

                // Only the first GUID is used. The returned handle is the device information set
                // that the loop walks by index.
                IntPtr g_hDevInfo = SetupDiGetClassDevs(ref guidlist[0], 0, IntPtr.Zero, DIGCF_PRESENT);

                bool bok = true;
                int memberindex = 0;
                while (bok)
                {
                    SP_DEVINFO_DATA devInfo = new SP_DEVINFO_DATA();
                    // The size Windows expects depends on pointer width: 32 bytes in a 64-bit
                    // process, 28 in a 32-bit one.
                    devInfo.cbSize = IntPtr.Size == 8 ? 32 : 28;
                    // The call fails after the last device, and the failure ends the loop.
                    bok = SetupDiEnumDeviceInfo(g_hDevInfo, memberindex, out devInfo);
                    if (bok)
                    {
                        // Opens the device's hardware key read-only; if it cannot be opened the
                        // device is skipped but the index still advances.
                        IntPtr HKEY = SetupDiOpenDevRegKey(g_hDevInfo, ref devInfo, DICS_FLAG_GLOBAL, 0, DIREG_DEV, KEY_QUERY_VALUE);
                        if (HKEY != IntPtr.Zero)
                        {
                            UInt32 BuffSize = 256;
                            UInt32 lpType = 0;
                            StringBuilder lpData = new StringBuilder();
                            // PortName holds the name the port is opened under, such as COM3.
                            RegQueryValueEx(HKEY, "PortName", 0, out lpType, lpData, ref BuffSize);
                            String name = lpData.ToString();
                            // Only names starting with "COM" are kept; other port devices are
                            // skipped.
                            if (name.StartsWith("COM"))
                            {
                                PortInfo info = new PortInfo();
                                info.Name = name;
                                info.Type = PortType.SERIAL;
                                info.Description = name;
                                UInt32 DataSize = 1024;

                                UInt32 dwDataType = 0;
                                StringBuilder sb = new StringBuilder((int)DataSize);
                                // The device description replaces the provisional description set
                                // from the port name.
                                SetupDiGetDeviceRegistryProperty(g_hDevInfo, ref devInfo, SPDRP_DEVICEDESC, out dwDataType, sb, DataSize, out BuffSize);

                                info.Description = sb.ToString();
                                // Matched in lowercase, so a description containing "USB" or one
                                // of the other listed words marks the port as USB.
                                String lower = info.Description.ToLower();
                                if (lower.Contains("usb") || lower.Contains("viator") || lower.Contains("microlink"))
                                {
                                    info.Type = PortType.USB;
                                }
                                ret.Add(info);
                            }
                            // The key is closed for each device whose key was opened, whether or
                            // not the port was kept.
                            RegCloseKey(HKEY);
                        }
                    }
                    ++memberindex;
                    // Indices 0 to 255 are tried at most, so the loop also ends if enumeration
                    // never fails.
                    if (memberindex > 255) break;
                }
                // Frees the device information set once the loop ends.
                SetupDiDestroyDeviceInfoList(g_hDevInfo);
            }
            catch (Exception e)
            {
                // Ports collected before the exception are still returned.
                Debug.Assert(false, e.Message);
                Log.Error("Exception occured in GetPortInformation", e);
            }
            return ret;
        }

        /// <summary>
        /// Returns true when the port cannot be opened with exclusive read/write access, i.e. another
        /// handle holds it; a port that opens is closed at once and gives false, as does any
        /// exception.
        /// </summary>
        public static bool IsInUse(string fileName)
        {
            try
            {
                Guard.ArgumentNotNullOrEmptyString(fileName, "fileName");

                // The "\\.\" prefix opens the port in the device namespace, which also works for
                // names such as COM10.
                string name = string.Format("\\\\.\\{0}", fileName);
                // A share mode of 0 asks for exclusive access, so the open fails while any other
                // handle holds the port.
                IntPtr handle = CreateFile(name, GENERIC_READ | GENERIC_WRITE, 0, 0, OPEN_EXISTING, 0, 0);

                // The handle is widened to 64 bits so the comparison with -1 works in both 32- and
                // 64-bit processes.
                if (handle.ToInt64() != INVALID_HANDLE_VALUE)
                {
                    CloseHandle(handle);
                }
                else
                {
                    handle = IntPtr.Zero;
                    Log.Error("IsInUse Invalid COM port handle name = " + fileName);
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Exception occured in IsInUse", e);
                return false;
            }
            return false;
        }
    }
#endregion
}
