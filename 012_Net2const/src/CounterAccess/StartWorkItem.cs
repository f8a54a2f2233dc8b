/*
 * Work item whose kind is always Start; it carries no data.
 */
namespace CounterAccess
{
    class StartWorkItem : WorkItem
    {
        public override WorkItemKind GetKind()
        {
            return WorkItemKind.Start;
        }
    }
}
