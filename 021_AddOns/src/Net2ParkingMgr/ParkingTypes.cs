using System;
using System.Drawing;
using System.Globalization;

namespace ParkingControls
{
    // A Net2 department
    public class Department
    {
        private readonly int id;
        private readonly string name;

        public Department(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int GetDepartmentId() { return id; }
        public int A() { return id; }
        public string B() { return name; }
    }

    // A Net2 Entry panel (address) mapped to a door controller's reader (serial number, inside: the reader leads in)
    public class MappingRow
    {
        public int Net2Entry;
        public int Controller;
        public bool IsEntry;
    }

    public static class TimeFormatter
    {
        public static DateTime GetTimeFromString(string time)
        {
            return DateTime.ParseExact(time, "HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    // Icons of the buttons and menus (blank placeholders)
    public static class ButtonIcons
    {
        public static Image B() { return new Bitmap(16, 16); }
    }
}
