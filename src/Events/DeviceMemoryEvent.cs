/*
 * Hands a Device snapshot to event subscribers. The parameterless constructor leaves DeviceState
 * null.
 */
using System;
using magneto.DataLayer;

namespace magneto.Events
{
    public class DeviceMemoryEvent : EventArgs
    {
        public Device DeviceState { get; set; }

        public DeviceMemoryEvent() { }

        public DeviceMemoryEvent(Device device)
        {
            DeviceState = device;
        }
    }
}
