using System;
using System.Runtime.CompilerServices;
using App.Callbacks;

namespace App.Grid
{
    internal class FailedEntry : EntryBase
    {
        public FailedEntry(object f, int g, int h, int i, short j, int k, DateTime l, string m) : base(f, g, h, i, (int)j, k, l, m) {
        }

        public override ItemStatus GetStatus()
        {
            return ItemStatus.Failed;
        }
    }
}
