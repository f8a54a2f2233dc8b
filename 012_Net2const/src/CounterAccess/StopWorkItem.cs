/*
 * Stop work item that records whether a reason was given: Default from the parameterless
 * constructor, WithReason from the string one.
 */
namespace CounterAccess
{
    class StopWorkItem : WorkItem
    {
        public enum StopKind { Default, WithReason }

        public StopWorkItem()
        {
            this.stopKind = StopKind.Default;
        }

        public StopWorkItem(string reason)
        {
            this.reason = reason;
            this.stopKind = StopKind.WithReason;
        }

        private StopKind stopKind;
        /// <summary>
        /// Kept by the parameterless constructor; the string constructor overwrites it, null
        /// included.
        /// </summary>
        private string reason = ae.ah.ad();

        public string GetReason()
        {
            return reason;
        }

        public StopKind GetStopKind()
        {
            return stopKind;
        }

        public override WorkItemKind GetKind()
        {
            return WorkItemKind.Stop;
        }
    }
}
