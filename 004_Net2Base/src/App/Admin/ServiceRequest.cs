/*
 * FileRecord holds a name, active flag, priority, path and owner. These values are set once by the
 * constructor and exposed through getter-only properties.
 */
namespace App.Admin 
{
	public class FileRecord
	{
		private string name;

		private bool isActive;

		private int priority;
		
		private string path;

		private string owner;

		public string Name {
			get { return this.name; }
		}

		public bool IsActive {
			get { return this.isActive; }
		}

		public int Priority {
			get { return this.priority; }
		}

		public string Path {
			get { return this.path; }
		}

		public string Owner {
			get { return this.owner; }
		}

		/// <summary>
		/// The values are stored as given, with no checks, so nulls pass through.
		/// </summary>
		public FileRecord(string name, bool isActive, int priority, string path, string owner)
		{
			this.name = name;
			this.isActive = isActive;
			this.priority = priority;
			this.path = path;
			this.owner = owner;
		}
	}
}
