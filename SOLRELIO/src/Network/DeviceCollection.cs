/*
 * Keyed collection of devices, in which each device is looked up, and must be unique, by its
 * DeviceID.
 */
using SOLRELIO.Data;
using SOLRELIO.Common;
using System.Collections.ObjectModel;

namespace SOLRELIO.Network
{
    public class DeviceCollection : KeyedCollection<string, IDevice>
    {
        protected override string GetKeyForItem(IDevice device)
        {
            return device.DeviceID;
        }
    }
}
