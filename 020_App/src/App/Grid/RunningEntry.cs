using System;
using System.Runtime.CompilerServices;
using App.Callbacks;

namespace App.Grid
{
    internal class RunningEntry : EntryBase
    {
        public RunningEntry(object f, int g, int h, int i, int j, int k, DateTime l, string m) : base(f, g, h, i, j, k, l, m) {
        }

        public override ItemStatus GetStatus()
        {
            return ItemStatus.Running;
        }
    }
}
