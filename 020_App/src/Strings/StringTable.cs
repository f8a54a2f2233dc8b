namespace Strings
{
    // Texts of the Net2 Parking service: log and mail texts, logger names, key formats
    internal static class StringTable
    {
        public static string CachedString0() { return "Net2 Parking service starting"; }
        public static string CachedString1() { return "Net2Parking"; }
        public static string CachedString2() { return "Net2 Parking"; }
        public static string CachedString3() { return "Car park counting and barrier control on Net2"; }
        public static string CachedString4() { return "Net2 Parking service stopped"; }
        public static string CachedString11() { return "to"; }
        public static string CachedString15() { return ""; }
        public static string CachedString33() { return ""; }
        public static string CachedString110() { return "Detection loop watcher stopped"; }
        public static string CachedString111() { return "Detection loop watcher started"; }
        public static string CachedString112() { return "Too many errors reading the IO boards: the detection loops are no longer watched"; }
        public static string CachedString113() { return "Detection loop watcher ended"; }
        public static string CachedString114() { return "Detection loop watcher failed: {0}"; }
        public static string CachedString115() { return "Net2 Parking: detection loop failure"; }
        public static string CachedString116() { return "\r\nTime: "; }
        public static string CachedString117() { return "yyyy-MM-dd HH:mm:ss"; }
        public static string CachedString118() { return "\r\nReason: "; }
        public static string CachedString119() { return "IO board {0} input {1} on: area {2}, reader {3}"; }
        public static string CachedString120() { return "IO board {0} input {1} off: area {2}, reader {3}"; }
        public static string CachedString121() { return "Reading the IO boards failed: {0}"; }
        public static string CachedString122() { return "App.Callbacks.ChangeDetector"; }
        public static string CachedString123() { return "Starting the parking service"; }
        public static string CachedString124() { return "Debug flags {0}"; }
        public static string CachedString125() { return "off"; }
        public static string CachedString126() { return "on"; }
        public static string CachedString127() { return "App"; }
        public static string CachedString128() { return "Not connected to the Net2 server"; }
        public static string CachedString129() { return "Connected to the Net2 server"; }
        public static string CachedString130() { return "Net2 Parking failed to start"; }
        public static string CachedString131() { return "The service could not start: "; }
        public static string CachedString132() { return "Parking service started"; }
        public static string CachedString133() { return "Stopping the parking service"; }
        public static string CachedString134() { return "Error while stopping: "; }
        public static string CachedString135() { return "Parking service stopped"; }
        public static string CachedString136() { return "Loading the IO board inputs of the readers"; }
        public static string CachedString137() { return "Starting the access worker"; }
        public static string CachedString138() { return "Starting the detection loop watcher"; }
        public static string CachedString139() { return "Detection loop watcher running"; }
        public static string CachedString140() { return "No detection loops configured"; }
        public static string CachedString141() { return "Event {1} at {0:HH:mm:ss}: type {2}/{3}, device {4} reader {5}, user {6}, card {7} {8}"; }
        public static string CachedString142() { return "App.Callbacks.ParkingSyncLogic"; }
        public static string CachedString143() { return "Net2 Entry panels at {0}"; }
        public static string CachedString144() { return "Net2 Entry card"; }
        public static string CachedString145() { return "Net2 Entry card {0} at panel {1}: unknown card or panel"; }
        public static string CachedString146() { return "Net2 Entry card failed"; }
        public static string CachedString147() { return "Net2 Entry PIN"; }
        public static string CachedString148() { return "Net2 Entry PIN {0} at panel {1}: unknown PIN or panel"; }
        public static string CachedString149() { return "Net2 Entry PIN failed"; }
        public static string CachedString150() { return "Net2 Entry intercom"; }
        public static string CachedString151() { return "Net2 Entry intercom to {0} at panel {1}: unknown panel"; }
        public static string CachedString152() { return "Intercom {0}: {1}"; }
        public static string CachedString153() { return "Net2 Entry intercom failed"; }
        public static string CachedString154() { return "Net2"; }
        public static string CachedString155() { return "PinLength"; }
        public static string CachedString156() { return "System"; }
        public static string CachedString157() { return "No Net2 Entry panel is mapped to a reader"; }
        public static string CachedString158() { return "Address"; }
        public static string CachedString159() { return "Net2 Entry on door controller {0}"; }
        public static string CachedString160() { return "Door controller {0} of a Net2 Entry mapping is not a Net2 controller"; }
        public static string CachedString161() { return "Door controller {0} of a Net2 Entry mapping has no car park area"; }
        public static string CachedString162() { return "App.Grid.EntryAccessMonitor"; }
        public static string CachedString163() { return "Access worker stopped"; }
        public static string CachedString164() { return "Access worker started"; }
        public static string CachedString165() { return "Work item failed: {0}"; }
        public static string CachedString166() { return "Access worker ended"; }
        public static string CachedString167() { return "Card at {0:HH:mm:ss}: user {1}, device {2}, reader {3}, card {4}"; }
        public static string CachedString168() { return "Card event {0:0} s old, ignored"; }
        public static string CachedString169() { return "User {0} may not park or the card is blocked"; }
        public static string CachedString170() { return "Device {0}: the direction of reader {1} is unknown"; }
        public static string CachedString171() { return "Keypad at device {0}: event {1}"; }
        public static string CachedString172() { return "Keypad at device {0}: caller {1}"; }
        public static string CachedString173() { return "PIN of user {0} at device {1}, reader {2}, PIN {3}"; }
        public static string CachedString174() { return "User {0} may not park"; }
        public static string CachedString175() { return "Device {0}: working out the direction of reader {1}"; }
        public static string CachedString176() { return "Device {0}: reader {1}"; }
        public static string CachedString177() { return "Device {0}, reader {1} is not a reader of area {2}"; }
        public static string CachedString178() { return "Device {0} is an exit only"; }
        public static string CachedString179() { return "Device {0}: user {1} is not in the access group"; }
        public static string CachedString180() { return "Access attempt without a car park area"; }
        public static string CachedString181() { return "Car park {0} full ({1} places)"; }
        public static string CachedString182() { return "Car park {0} has room again ({1} places)"; }
        public static string CachedString183() { return "Car park {0} (override) has room again"; }
        public static string CachedString184() { return "Car park {0} (override) full"; }
        public static string CachedString185() { return "Door opened at device {0}"; }
        public static string CachedString186() { return "Device {0}: {1} {2}, {3} of {4} places taken ({5})"; }
        public static string CachedString187() { return "entry into"; }
        public static string CachedString188() { return "exit from"; }
        public static string CachedString189() { return "{0} of {1} places taken"; }
        public static string CachedString190() { return "Daily clear of the car park counts"; }
        public static string CachedString191() { return "Clearing the counts failed: "; }
        public static string CachedString192() { return "Net2 Parking: daily clear failed"; }
        public static string CachedString193() { return "Next daily clear at {0}"; }
        public static string CachedString194() { return "These car parks hold more cars than they have room for:"; }
        public static string CachedString195() { return "Car park in alarm: {0}"; }
        public static string CachedString196() { return "  {0}"; }
        public static string CachedString197() { return "Net2 Parking: car parks in alarm"; }
        public static string CachedString198() { return "\r\n"; }
        public static string CachedString199() { return "Monitoring the door controllers"; }
        public static string CachedString200() { return "Door controllers monitored"; }
        public static string CachedString201() { return "Monitoring the door controllers failed: "; }
        public static string CachedString202() { return "No car park areas to compare"; }
        public static string CachedString203() { return "Car park areas changed"; }
        public static string CachedString204() { return "Reader changed from {0} to {1}"; }
        public static string CachedString205() { return "New reader {0}: {1}"; }
        public static string CachedString206() { return "Car park settings changed, the counts are kept"; }
        public static string CachedString207() { return "New area {0}: counter user {1}"; }
        public static string CachedString208() { return "Car park areas loaded"; }
        public static string CachedString209() { return "Car park areas reloaded"; }
        public static string CachedString210() { return "Door controllers changed"; }
        public static string CachedString211() { return "Loading the car park areas took {0} ticks"; }
        public static string CachedString212() { return "No door controller belongs to a car park area"; }
        public static string CachedString213() { return "Car park {0} full ({1} places)"; }
        public static string CachedString214() { return "Car park {0} full ({1} places)"; }
        public static string CachedString215() { return "Reader not available"; }
        public static string CachedString216() { return "Reader not available"; }
        public static string CachedString217() { return "Card blocked after a recent use"; }
        public static string CachedString218() { return "Card blocked after a recent use"; }
        public static string CachedString219() { return "User {0} leaves within the hold-off time"; }
        public static string CachedString220() { return "User {0} came in at {1} and may not enter again yet"; }
        public static string CachedString221() { return "HH:mm:ss"; }
        public static string CachedString222() { return "Antipassback: {0} is already inside"; }
        public static string CachedString223() { return "entries"; }
        public static string CachedString224() { return "exits"; }
        public static string CachedString225() { return "Net2 Parking: card abuse"; }
        public static string CachedString226() { return "Card abuse: "; }
        public static string CachedString227() { return " made two "; }
        public static string CachedString228() { return " in a row"; }
        public static string CachedString229() { return "Reader input on"; }
        public static string CachedString230() { return "Reader input off: access refused"; }
        public static string CachedString231() { return "No count for car park {0}"; }
        public static string CachedString232() { return "Car park {0} full ({1} places)"; }
        public static string CachedString233() { return "Car park {0} has room again"; }
        public static string CachedString234() { return "App.Grid.SyncWorker"; }
        public static string CachedString235() { return "{0}_{1}"; }
        public static string CachedString236() { return "{0}_{1}_{2}_{3}"; }
        public static string CachedString237() { return "{0}_{1}_{2}"; }
        public static string CachedString238() { return "Car park areas"; }
        public static string CachedString239() { return "Readers:"; }
        public static string CachedString240() { return "  {0}: {1}"; }
        public static string CachedString241() { return "  none"; }
        public static string CachedString242() { return "Door controllers:"; }
        public static string CachedString243() { return "  {0}"; }
        public static string CachedString244() { return "Reader slots:"; }
        public static string CachedString245() { return "  {0}: {1}"; }
    }
}
