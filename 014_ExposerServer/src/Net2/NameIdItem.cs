namespace Net2Base.Net2
{
    /// <summary>
    /// A named id (access level, validity duration in minutes, card type); sent to the Expo clients as JSON {"Name", "Id"}.
    /// </summary>
    public class NameIdItem
    {
        public string Name { get; set; }
        public int Id { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
