/*
 * An exception type whose only addition is a constructor that passes a message string to its base.
 */
using System;

namespace App.Callbacks
{
	public class SyncException : Exception
	{
		public SyncException(string message)
			: base(message)
		{
		}
	}
}
