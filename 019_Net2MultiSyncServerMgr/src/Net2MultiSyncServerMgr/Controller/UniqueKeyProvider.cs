namespace Net2MultiSyncServerMgr.Controller
{
    // Temporary keys of the child connections while the manager runs
    public class UniqueKeyProvider
    {
        private static readonly UniqueKeyProvider s_instance = new UniqueKeyProvider();
        private int m_lastKey;

        public static UniqueKeyProvider getInstance()
        {
            return s_instance;
        }

        public int GetKey()
        {
            return System.Threading.Interlocked.Increment(ref m_lastKey);
        }
    }
}
