namespace a
{
    // A Net2 IO board and the states of its inputs (index 0 = input 1)
    public class ControllerRecord
    {
        private int id;
        private string name;
        private string[] inputNames = new string[4];
        private bool[] inputs = new bool[4];

        public ControllerRecord() { }

        public ControllerRecord(int id, string name) { this.id = id; this.name = name; }

        public int A() { return id; }
        public string B() { return name; }
        public int b() { return inputs.Length; }
        public int b(int input) { return input + 1; }
        public string B(int input) { return inputNames[input]; }
        public void B(int input, string inputName) { inputNames[input] = inputName; }
        public bool E(int input) { return inputs[input]; }
        public void A(int input, bool state) { inputs[input] = state; }

        public void A(ControllerRecord source)
        {
            id = source.id;
            name = source.name;
            inputNames = (string[])source.inputNames.Clone();
            inputs = (bool[])source.inputs.Clone();
        }
    }

    // The car park area of a user (-1: none)
    public class ReaderInfo
    {
        private readonly int area;

        public ReaderInfo(int area) { this.area = area; }

        public int A() { return area; }
    }
}
