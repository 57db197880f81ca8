using System.Collections.Generic;

namespace SOLRELIO.Common
{
    /// <summary>
    /// A list of device identity objects.
    /// </summary>
    public class DeviceIdentifierList : List<DeviceIdentity>
    {
    }
}
