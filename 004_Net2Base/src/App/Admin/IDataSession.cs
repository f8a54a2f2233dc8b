/*
 * Contract for a disposable session that connects by address, port and secure flag, and reports a
 * count, indexes, a name and an int-to-name map.
 */
using System;

using System.Collections.Generic;

using System.Runtime.CompilerServices;

namespace App.Admin
{
	public interface IDataSession : IDisposable
	{
		bool Connect(string address, int port, bool secure);

		bool Overlaps(int[] first, int[] second);

		int GetCount();

		int[] GetIndexes();

		bool IsReady { get; }

		string GetName();

		Dictionary<int, string> GetNameMap();

		void Configure(string userName, string password, string address, int port, bool secure);
	}
}
