/*
 * Decides whether two lists hold the same items. SameItems deals with nulls and count mismatches
 * itself. It then either pairs every item of the first list with a distinct equal item of the
 * second, using CompareTo, or compares the hash codes of the two list objects.
 */
namespace AcuClient
{
    using System.Collections.Generic;
    using System.Linq;

    public class ListComparer<T> where T : System.IComparable
    {
        public bool SameItems(List<T> first, List<T> second, bool referenceOnly = false)
        {
            // Quick null check
            if (first == null && second == null)
                return true;
            // If exactly one list is null, the lifted comparison sets null against a count and
            // returns false. Two empty lists go on to matching, which returns true.
            if (first?.Count != second?.Count)
                return false;

            // Match every item regardless of order.
            if (!referenceOnly)
                return MatchAllItems(first, second);

            // Otherwise compare the lists by hash code.
            return SameHash(first, second);
        }

        private bool MatchAllItems(List<T> first, List<T> second)
        {
            if (first.Count != second.Count)
                return false;

            // Each matched position in the second list is claimed, so duplicates must occur
            // equally often. [1,1,2] against [1,2,2] fails because the second 1 finds no unclaimed
            // 1.
            HashSet<int> usedIndexes = new HashSet<int>();
            foreach (T item in first)
            {
                bool found = false;
                for (int index = 0; index < second.Count; index++)
                {
                    if (!usedIndexes.Contains(index))
                    {
                        if (item.CompareTo(second[index]) == 0)
                        {
                            usedIndexes.Add(index);
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                    return false;
            }
            return true;
        }

        private bool SameHash(List<T> first, List<T> second)
        {
            // List<T> does not override GetHashCode, so this compares the two list objects rather
            // than their contents.
            return first.GetHashCode() == second.GetHashCode();
        }
    }
}
