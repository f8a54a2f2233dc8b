/*
 * Holds the editable settings of one child connection, with Description attributes on the fields
 * that have display labels. Equals compares every setting except UniqueTemporaryKey, so two
 * entries with the same settings match whatever their keys are.
 */
using System.ComponentModel;

namespace Net2MultiSyncServer.DAO
{
    public class Net2ChildConnection
    {
        [Description("Host")]
        public string Host { get; set; }
        [Description("Allow a self signed certificate")]
        public bool AllowSelfSignedCert { get; set; }
        [Description("Operator name")]
        public string OperatorName { get; set; }

        public string OperatorPassword { get; set; }
        [Description("Net2 port")]
        public int Port { get; set; }
        [Description("Notes")]
        public string Notes { get; set; }
        [Description("Is disabled")]
        public bool IsDisabled { get; set; } = false;

        /// <summary>
        /// Starts at -1, and any negative value makes IsNew true; an entry counts as existing only
        /// once it is given a key of zero or more.
        /// </summary>
        public int UniqueTemporaryKey { get; set; } = -1;

        public bool IsNew => UniqueTemporaryKey < 0;

        public override bool Equals(object obj)
        {
            var other = obj as Net2ChildConnection;
            return other != null &&
                   this.Host == other.Host &&
                   this.AllowSelfSignedCert == other.AllowSelfSignedCert &&
                   this.OperatorName == other.OperatorName &&
                   this.OperatorPassword == other.OperatorPassword &&
                   this.Port == other.Port &&
                   this.Notes == other.Notes &&
                   this.IsDisabled == other.IsDisabled;
        }
    }
}
