/*
 * Status object that always reports Waiting and carries no entry data or signal.
 */
using System.Runtime.CompilerServices;
using App.Callbacks;

namespace App.Grid {
	internal class WaitingEntry : ItemState
	{
		public WaitingEntry() {
		}

		public override ItemStatus GetStatus() {
			return ItemStatus.Waiting;
		}
	}
}
