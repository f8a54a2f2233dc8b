namespace B
{
    // Interface the service listens on; the service binds all interfaces for 0 and the loopback otherwise
    public enum BindMode
    {
        Any = 0,
        Local = 1,
        External = Any
    }

    // An additional user of the REST server
    public class AllowedUser
    {
        public string UserName { get; set; }
        public string Password { get; set; }

        public string A()
        {
            return UserName;
        }

        public override bool Equals(object obj)
        {
            AllowedUser other = obj as AllowedUser;
            return other != null && UserName == other.UserName && Password == other.Password;
        }

        public override int GetHashCode()
        {
            return (UserName ?? "").GetHashCode() ^ (Password ?? "").GetHashCode();
        }
    }
}
