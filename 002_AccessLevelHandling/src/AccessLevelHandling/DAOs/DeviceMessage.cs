/*
 * Pairs a device serial with a count of queued messages, and provides a list type that looks
 * entries up by serial.
 */
namespace AL_MergeHandling.DAOs
{
    using System.Collections.Generic;

    public class DeviceMessage
    {
        public int Serial { get; set; }
        public int NumQueuedMessages { get; set; }

        public DeviceMessage()
        {
        }

        public DeviceMessage(DeviceMessage dm)
        {
            Serial = dm.Serial;
            NumQueuedMessages = dm.NumQueuedMessages;
        }
    }

    public class DeviceMessageList : List<DeviceMessage>
    {
        public DeviceMessageList()
        {
        }

        public DeviceMessageList(int capacity)
            : base(capacity)
        {
        }

        public bool HasDeviceMessage(DeviceMessage otherDm)
        {
            // Matches on serial only, so an entry with a different queued count still counts as
            // present. otherDm must not be null.
            foreach (DeviceMessage dm in this)
            {
                if (dm.Serial == otherDm.Serial)
                {
                    return true;
                }
            }

            return false;
        }

        public DeviceMessage GetDeviceMessageBySerial(int serial)
        {
            // Returns the first entry with the given serial, or null.
            foreach (DeviceMessage dm in this)
            {
                if (dm.Serial == serial)
                {
                    return dm;
                }
            }

            return null;
        }
    }
}
