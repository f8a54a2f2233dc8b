using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Net2Base.Tests
{
    [CollectionDefinition("StringTable", DisableParallelization = true)]
    public class StringTableCollection
    {
    }

    // Clears the table's shared cache, so it runs when no other test reads the table
    [Collection("StringTable")]
    public class StringTableTests
    {
        [Fact]
        public void EveryAccessorDecodesItsOwnSlot()
        {
            Type table = typeof(App.Strings.StringTable);
            BindingFlags all = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            string[] slots = ((string[])table.GetField("SlotsLow", all).GetValue(null))
                .Concat((string[])table.GetField("SlotsHigh", all).GetValue(null)).ToArray();
            string[] cache = App.Strings.StringTable.Cache;
            var accessors = table.GetMethods(all).Where(m => m.ReturnType == typeof(string) && m.GetParameters().Length == 0).ToList();
            Assert.True(accessors.Count > 1000);
            foreach (MethodInfo accessor in accessors)
            {
                Array.Clear(cache, 0, cache.Length);
                string text = (string)accessor.Invoke(null, null);
                int slot = Array.FindIndex(cache, s => s != null);
                Assert.True(slot >= 0, accessor.Name);
                Assert.True(slots[slot] == text, accessor.Name + " decodes [" + text + "], slot " + slot + " holds [" + slots[slot] + "]");
            }
        }
    }
}
