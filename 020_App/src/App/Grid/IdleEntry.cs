using System;
using System.Runtime.CompilerServices;
using App.Callbacks;

namespace App.Grid
{
    public class IdleEntry : EntryBase
    {
        public IdleEntry(object f, int g, int h, int i, short j, int k, DateTime l, string m) : base(f, g, h, i, (int)j, k, l, m) {
        }

        public override ItemStatus GetStatus()
        {
            return ItemStatus.Idle;
        }
    }
}
