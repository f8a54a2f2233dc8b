/*
 * ReportRow carries an id, title, enabled flag and level, each in a freely settable property.
 * ToString turns them into one line of text through a format string taken from StringTable.
 */
using App.Strings;

namespace App.Admin {
    public class ReportRow {
        private int id;

        public int Id {
            get { return this.id; }
            set { this.id = value; }
        }

        private string title;

        public string Title {
            get { return this.title; }
            set { this.title = value; }
        }

        private bool isEnabled;

        public bool IsEnabled {
            get { return this.isEnabled; }
            set { this.isEnabled = value; }
        }

        private int level;

        public int Level {
            get { return this.level; }
            set { this.level = value; }
        }

        public override string ToString() {
            // The format string receives Id, Title, IsEnabled and Level as arguments 0 to 3, in
            // that order.
            return string.Format(StringTable.GetString162(), new object[] { this.Id, this.Title, this.IsEnabled, this.Level });
        }
    }
}
