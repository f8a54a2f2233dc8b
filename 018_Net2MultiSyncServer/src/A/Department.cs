namespace A
{
    // An id and a name read from Net2: a department, an access level, or a card number with its passback area
    public class Department
    {
        private int id;
        private string name;

        public Department(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int A() { return id; }

        public string a() { return name; }

        public void Set(int id) { this.id = id; }

        public override bool Equals(object obj)
        {
            Department other = obj as Department;
            return other != null && other.id == id && string.Equals(other.name, name);
        }

        public override int GetHashCode()
        {
            return id ^ (name ?? "").GetHashCode();
        }
    }
}
