/*
 * Base for work items; subclasses report their kind through GetKind, and KindName turns a kind
 * into a name.
 */
namespace CounterAccess
{
    public abstract class WorkItem
    {
        public enum WorkItemKind { Stop, Start, Idle, Exit, Entry }

        public abstract WorkItemKind GetKind();

        public static string KindName(WorkItemKind kind)
        {
            switch (kind)
            {
                case WorkItemKind.Stop:
                    return ae.ah.b();
                case WorkItemKind.Start:
                    return ae.ah.C();
                case WorkItemKind.Idle:
                    return ae.ah.c();
                case WorkItemKind.Exit:
                    return ae.ah.D();
                case WorkItemKind.Entry:
                    return ae.ah.d();
                // Only values outside the five members, e.g. (WorkItemKind)7, reach here; ToString
                // then gives "7".
                default:
                    return kind.ToString();
            }
        }
    }
}
