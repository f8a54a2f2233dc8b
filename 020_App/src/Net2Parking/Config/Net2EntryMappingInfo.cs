using System.Collections.Generic;
using System.Linq;
using App.Grid;

namespace Net2Parking.Config
{
    // A Net2 Entry panel acting as a reader of a door controller (IsEntry: the reader leads into the car park)
    public class MappingElement
    {
        public int Net2Entry;
        public int Controller;
        public bool IsEntry;
    }

    // The Net2 Entry panel mappings as the manager saved them (setting Net2EntryMappings)
    public static class Net2EntryMappingInfo
    {
        public static IEnumerable<MappingElement> FindByController(int controller)
        {
            return new ServiceContext().GetNet2EntryMappings().Where(m => m.Controller == controller);
        }

        public static MappingElement FindByNet2Entry(int entry)
        {
            return new ServiceContext().GetNet2EntryMappings().FirstOrDefault(m => m.Net2Entry == entry);
        }

        public static int Count
        {
            get { return new ServiceContext().GetNet2EntryMappings().Count; }
        }

        public static IEnumerable<int> Controllers
        {
            get { return new ServiceContext().GetNet2EntryMappings().Select(m => m.Controller).Distinct(); }
        }
    }
}
