using System;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Options the device holds, one bit each.
    /// </summary>
    [Flags]
    public enum DeviceOptions
    {
        AnalogFeedbackModule = 0x01,
        DigitalFeedbackModule = 0x02,
        PressureSensors = 0x04,
        UniversalInputModule = 0x08,
        Hartcommunication = 0x10,
        RemotePositionSensor = 0x20,
        ContactlessPositionSensor = 0x40,
        Shutdownmodule = 0x80
    }
}
