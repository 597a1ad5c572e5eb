/*
 * Round-trips one sample Root through a single MemoryStream with one DataBuilder, so reading back
 * depends on rewinding the stream in between.
 */
using System;
using System.IO;

// Writes a Data.Root through DataBuilder, prints its bytes, then reads them back and prints the
// fields.
DataBuilder model = new DataBuilder();
Data.Root root = new Data.Root
{
    gameData = new Data.GameData
    {
        dataString = "saved game",
        dataInt = 42,
        difficulty = new int[] { 1, 2, 3 },
        maxDifficultyNumber = 3,
        key = "slot-1"
    }
};
MemoryStream stream = new MemoryStream();
model.Serialize(stream, root);
Console.WriteLine("bytes: " + BitConverter.ToString(stream.ToArray()));

// Serialize leaves the position after the last written byte, and reading from there would see none
// of them.
stream.Position = 0;
// A null existing value makes DataBuilder create a fresh Root instead of filling one.
Data.GameData read = ((Data.Root)model.Deserialize(stream, null, typeof(Data.Root))).gameData;
Console.WriteLine("dataString: " + read.dataString);
Console.WriteLine("dataInt: " + read.dataInt);
Console.WriteLine("difficulty: " + string.Join(", ", read.difficulty));
Console.WriteLine("maxDifficultyNumber: " + read.maxDifficultyNumber);
Console.WriteLine("key: " + read.key);
