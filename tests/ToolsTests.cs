/*
 * Checks that Tools.Shuffle, given a seeded Random, reorders the passed array in place and returns
 * that same array.
 */
using System;
using System.Linq;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void ShuffleReordersTheSameArrayInPlace()
    {
        int[] array = { 1, 2, 3, 4, 5, 6, 7, 8 };
        int[] shuffled = Tools.Shuffle(array, new Random(1));
        Assert.Same(array, shuffled);
        Assert.NotEqual(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, shuffled);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, shuffled.OrderBy(x => x));
    }
}
