using System;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The assembly attribute above turns off parallel runs, because tests share the settings file and
/// the stub radios' static memory.
/// </summary>
public class RuntimeTests
{
    [Fact]
    public void Ascii85DecodesGroupsZerosAndAPaddedTail()
    {
        Assert.Equal("Hello, World!", Encoding.ASCII.GetString(Ascii85Decoder.Decode("87cURD_*#4DfTZ)+T")));
        // In Ascii85, z stands for four zero bytes.
        Assert.Equal(new byte[] { 0, 0, 0, 0, 97, 98, 99, 100 }, Ascii85Decoder.Decode("z@:E_W"));
        // A final group of n characters gives n - 1 bytes, so "AH" adds one byte.
        Assert.Equal("abcde", Encoding.ASCII.GetString(Ascii85Decoder.Decode("@:E_WAH")));
    }

    [Fact]
    public void Ascii85RefusesABadCharacterAndALoneTail()
    {
        Assert.Throws<Exception>(() => Ascii85Decoder.Decode("@:E_v"));
        // A one-character tail cannot hold a byte and is refused.
        Assert.Throws<Exception>(() => Ascii85Decoder.Decode("@:E_WA"));
    }

    [Fact]
    public void StringCacheFindsInsertsAndGrows()
    {
        // Inserting an existing key replaces its value. Growing past the capacity must keep every
        // entry findable.
        EmbeddedStrings.StringCache cache = new EmbeddedStrings.StringCache(1);
        cache.Insert(1, "one");
        cache.Insert(17, "seventeen");
        cache.Insert(1, "uno");
        Assert.Equal("uno", cache.Find(1));
        Assert.Equal("seventeen", cache.Find(17));
        Assert.Null(cache.Find(33));
        for (int key = 2; key < 9; key++)
            cache.Insert(key, key.ToString());
        Assert.Equal(9, cache.GetUsedSlots());
        Assert.Equal("seventeen", cache.Find(17));
        Assert.Equal("8", cache.Find(8));
    }

    [Fact]
    public void IdHandlesAreEqualByIdAlone()
    {
        // Equality and the hash use only the id; the owner Scope is ignored.
        IdHandle handle = new IdHandle(7, new Scope());
        Assert.True(handle == new IdHandle(7, new Scope()));
        Assert.True(handle != new IdHandle(8, handle.GetOwner()));
        Assert.False(handle.Equals("7"));
        Assert.True(handle != null && null != handle && (IdHandle) null == null);
        Assert.Equal(new IdHandle(7, null).GetHashCode(), handle.GetHashCode());
    }

    [Fact]
    public void IntArrayComparerComparesElements()
    {
        int[] cell = { 1, 2 };
        Assert.True(IntArrayComparer.ArrayEquals(cell, cell));
        Assert.True(IntArrayComparer.ArrayEquals(cell, new[] { 1, 2 }));
        Assert.False(IntArrayComparer.ArrayEquals(cell, null));
        Assert.False(IntArrayComparer.ArrayEquals(cell, new[] { 1 }));
        Assert.False(IntArrayComparer.ArrayEquals(cell, new[] { 1, 3 }));
    }
}
