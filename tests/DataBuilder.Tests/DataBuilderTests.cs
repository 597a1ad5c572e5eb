/*
 * Pins down DataBuilder's handling of Data.Root and Data.GameData through exact byte arrays and
 * round trips. Write and Read wrap a shared DataBuilder around in-memory streams, so each test
 * states only its input and expected output.
 */
using System;
using System.IO;
using Xunit;

public class DataBuilderTests
{
    static readonly DataBuilder model = new DataBuilder();

    static byte[] Write(object value)
    {
        MemoryStream stream = new MemoryStream();
        model.Serialize(stream, value);
        return stream.ToArray();
    }

    /// <summary>
    /// Value is the object to fill, and null makes DataBuilder create an instance of type.
    /// </summary>
    static object Read(byte[] bytes, object value, Type type)
    {
        return model.Deserialize(new MemoryStream(bytes), value, type);
    }

    [Fact]
    public void WritesRootWithGameDataAsLengthPrefixedField1()
    {
        Data.Root root = new Data.Root { gameData = new Data.GameData { dataInt = 1 } };
        Assert.Equal(new byte[] { 0x0A, 0x02, 0x10, 0x01 }, Write(root));
        // A Root with a null gameData writes no field at all, not an empty field 1.
        Assert.Empty(Write(new Data.Root()));
    }

    [Fact]
    public void ReadsRootMergingRepeatedField1IntoSameGameData()
    {
        // Field 1 appears twice, and both parts land in one GameData, so dataInt and
        // maxDifficultyNumber end up set together.
        byte[] bytes = { 0x0A, 0x02, 0x10, 0x01, 0x0A, 0x02, 0x20, 0x05 };
        Data.Root read = (Data.Root)Read(bytes, null, typeof(Data.Root));
        Assert.Equal(1, read.gameData.dataInt);
        Assert.Equal(5, read.gameData.maxDifficultyNumber);

        Data.GameData existing = new Data.GameData { dataString = "a" };
        Data.Root root = new Data.Root { gameData = existing };
        // Given an existing Root, Deserialize fills and returns that same object and keeps its
        // GameData, leaving fields the bytes lack, like dataString, untouched.
        Assert.Same(root, Read(bytes, root, typeof(Data.Root)));
        Assert.Same(existing, root.gameData);
        Assert.Equal("a", existing.dataString);
        Assert.Equal(5, existing.maxDifficultyNumber);
    }

    [Fact]
    public void WritesGameDataFieldsUnpackedAndSkipsNullAndZero()
    {
        Data.GameData data = new Data.GameData
        {
            dataString = "s",
            dataInt = 2,
            difficulty = new int[] { 1, 2 },
            maxDifficultyNumber = 3,
            key = "k"
        };
        byte[] expected = { 0x0A, 0x01, 0x73, 0x10, 0x02, 0x18, 0x01, 0x18, 0x02, 0x20, 0x03, 0xA2, 0x06, 0x01, 0x6B };
        Assert.Equal(expected, Write(data));
        // Null strings, zero ints and a null or empty array write nothing, so these objects
        // serialize to zero bytes.
        Assert.Empty(Write(new Data.GameData()));
        Assert.Empty(Write(new Data.GameData { difficulty = new int[0] }));
    }

    [Fact]
    public void ReadsGameDataPackedOrUnpackedAppendingAndSkippingUnknownFields()
    {
        // Field 3 packed, then unpacked, then unknown field 5, then key as field 100.
        byte[] bytes = { 0x1A, 0x02, 0x01, 0x02, 0x18, 0x03, 0x18, 0x04, 0x28, 0x09, 0xA2, 0x06, 0x01, 0x6B };
        // Both packed and unpacked difficulty values are appended after the existing 7, giving 7,
        // 1, 2, 3, 4.
        Data.GameData existing = new Data.GameData { difficulty = new int[] { 7 } };
        Assert.Same(existing, Read(bytes, existing, typeof(Data.GameData)));
        Assert.Equal(new int[] { 7, 1, 2, 3, 4 }, existing.difficulty);
        Assert.Equal("k", existing.key);

        // Empty input with no existing value still yields a new GameData rather than null.
        Assert.IsType<Data.GameData>(Read(new byte[0], null, typeof(Data.GameData)));
    }

    [Fact]
    public void DeepClonesRootAsEqualSeparateCopy()
    {
        Data.Root root = new Data.Root
        {
            gameData = new Data.GameData { dataString = "s", difficulty = new int[] { 1, 2 }, key = "k" }
        };
        Data.Root clone = (Data.Root)model.DeepClone(root);
        Assert.NotSame(root.gameData, clone.gameData);
        // GameData has no equality of its own, so the clone is compared by its serialized bytes.
        Assert.Equal(Write(root), Write(clone));
    }

    class DerivedGameData : Data.GameData
    {
    }

    [Fact]
    public void RefusesSubtypesAndUnknownTypes()
    {
        // A subtype in the gameData field is refused on write, as is a plain object.
        Data.Root root = new Data.Root { gameData = new DerivedGameData() };
        Assert.Throws<InvalidOperationException>(() => Write(root));
        Assert.Throws<InvalidOperationException>(() => Write(new object()));
        Assert.Throws<InvalidOperationException>(() => Read(new byte[0], null, typeof(object)));
    }
}
