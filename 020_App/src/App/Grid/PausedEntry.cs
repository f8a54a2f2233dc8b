/*
 * Status object that always reports Paused and carries no entry data.
 */
using System.Runtime.CompilerServices;
using App.Callbacks;

namespace App.Grid
{
	internal class PausedEntry : ItemState
	{
		public PausedEntry() {
		}

		public override ItemStatus GetStatus() {
			return ItemStatus.Paused;
		}
	}
}
