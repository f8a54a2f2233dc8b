/*
 * Public status object that always reports Unknown and holds no data.
 */
using System.Runtime.CompilerServices;
using App.Callbacks;

namespace App.Grid
{
    public class UnknownEntry : ItemState
    {
        public override ItemStatus GetStatus() {
            return ItemStatus.Unknown;
        }
    }
}
