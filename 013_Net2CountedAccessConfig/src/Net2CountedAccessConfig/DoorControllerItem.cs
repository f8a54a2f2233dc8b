/*
 * A door controller's serial number and name, displayed by its name in lists.
 */
namespace CounterAccess
{
    public class DoorControllerItem
    {
        public int SerialNumber { get; set; }

        public string PeripheralName { get; set; }

        public override string ToString()
        {
            return PeripheralName;
        }
    }
}
