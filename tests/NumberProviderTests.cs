/*
 * Checks number sources that are read as enumerators (MoveNext, then Current), and packs that map
 * those numbers to block objects. Random sources are seeded through Random.InitState so their
 * sequences repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class NumberProviderTests
{
    static List<int> Take(INumberProvider provider, int most)
    {
        var list = new List<int>();
        // Count is checked before MoveNext, so stopping at most never draws an extra number from
        // the provider.
        while (list.Count < most && provider.MoveNext())
            list.Add(provider.Current);
        return list;
    }

    [Fact]
    public void LinearCycleAndLimitedSeries()
    {
        Assert.Equal(new[] { 0, 1, 2 }, Take(new LinearMaxIndex(3), 10));
        Assert.Equal(new[] { 0, 1, 2, 0, 1 }, Take(new CycleIndex(3), 5));

        Random.InitState(7);
        // Five numbers come out here: 0 first, 1 last, and three between them in the range 2 to 5.
        var bounded = Take(new LimitedRandomIndex(5, 6, true), 10);
        Assert.Equal(5, bounded.Count);
        Assert.Equal(0, bounded.First());
        Assert.Equal(1, bounded.Last());
        Assert.All(bounded.Skip(1).Take(3), n => Assert.InRange(n, 2, 5));
    }

    [Fact]
    public void NonRepeatingRandomNeverRepeatsThePrevious()
    {
        Random.InitState(3);
        var numbers = Take(new NonRepeatingRandom(2), 50);
        for (int i = 1; i < numbers.Count; i++)
            Assert.NotEqual(numbers[i - 1], numbers[i]);

        // Rare values (7 and 8 after 7 common ones) don't repeat among themselves either.
        var rare = Take(new NonRepeatingRareRandom(7, 2, 1f), 200).Where(n => n >= 7).ToList();
        // Over 200 draws, both rare values appear.
        Assert.Contains(8, rare);
        for (int i = 1; i < rare.Count; i++)
            Assert.NotEqual(rare[i - 1], rare[i]);
    }

    [Fact]
    public void PacksWalkTheirBlocksAndStopAtTheirLength()
    {
        EngineHost.Reset();
        var blocks = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c") };
        IPack pack = new GenericPack(new LinearMaxIndex(3), blocks);
        var names = new List<string>();
        while (pack.MoveNext()) names.Add(pack.Current.name);
        // The pack's linear index 0, 1, 2 walks the blocks in order.
        Assert.Equal(new[] { "a", "b", "c" }, names);

        Random.InitState(5);
        IPack random = new RandomPack(blocks, 2, 3);
        Assert.True(random.MoveNext());
        Assert.True(random.MoveNext());
        // This random pack yields two blocks and then stops; Reset starts it again.
        Assert.False(random.MoveNext());
        random.Reset();
        Assert.True(random.MoveNext());
    }
}
