/*
 * Checks that IsEmpty is true for an empty sequence and false for a filtered one that still has
 * items.
 */
using System.Linq;
using Tools;
using Xunit;

namespace SetupRST.Tests
{
    public class EnumerableExtensionTests
    {
        [Fact]
        public void IsEmptyTellsWhetherASequenceHasItems()
        {
            Assert.True(Enumerable.Range(0, 0).IsEmpty());
            // Range(0, 3) yields 0, 1, 2; the filter keeps only 2, so one item remains.
            Assert.False(Enumerable.Range(0, 3).Where(i => i > 1).IsEmpty());
        }
    }
}
