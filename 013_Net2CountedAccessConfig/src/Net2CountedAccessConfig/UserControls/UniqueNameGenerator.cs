/*
 * Produces names by formatting a static counter, incremented before each use, into a StringTable
 * pattern.
 */
using Resources;

namespace CounterAccess
{
    internal static class UniqueNameGenerator
    {
        private static long m_counter;

        public static string NextName()
        {
            m_counter++;
            return string.Format(StringTable.GetString25(), m_counter);
        }
    }
}
