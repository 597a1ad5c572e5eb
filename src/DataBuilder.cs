/*
 * A hand-written protobuf-net type model that encodes and decodes two message types, GameData and
 * Root. A type's key is its index in knownTypes, and Serialize and Deserialize use that key to
 * pick the matching Write or Read overload. Root holds a single GameData, written as a
 * length-delimited sub-message in field 1. Its Read calls the GameData Read inside a sub-item
 * token so that the inner loop stops at the sub-message's end. Each Read creates its object on
 * first need and registers it with the reader through NoteObject.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed class DataBuilder : TypeModel
{
    public DataBuilder()
    {
    }
    /// <summary>
    /// Order sets the keys: GameData is key 0 and Root is key 1, and the switch cases in Serialize
    /// and Deserialize must follow this order.
    /// </summary>
    static readonly Type[] knownTypes = new Type[]
    {
        typeof(Data.GameData),
        typeof(Data.Root)
    };
    protected override int GetKeyImpl(Type type)
    {
        // Gives -1 for any type not in the array, which marks it as unknown to this model.
        return System.Array.IndexOf(knownTypes, type);
    }
    /// <summary>
    /// Key 0 casts value to GameData and key 1 to Root; any other key writes nothing.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        switch (key)
        {
            case 0:
                Write((Data.GameData)value, dest);
                break;
            case 1:
                Write((Data.Root)value, dest);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Writes each set member under its fixed field number (1, 2, 3, 4, 100). Null strings, a null
    /// array and zero ints are left out, so a reader sees default values for them.
    /// </summary>
    static void Write(Data.GameData obj, ProtoWriter dest)
    {
        // Only the exact type is accepted, because this writer covers just GameData's own members.
        if (obj.GetType() != typeof(Data.GameData))
        {
            ThrowUnexpectedSubtype(typeof(Data.GameData), obj.GetType());
        }
        string dataString = obj.dataString;
        if (dataString != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(dataString, dest);
        }
        int dataInt = obj.dataInt;
        if (dataInt != default(int))
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(dataInt, dest);
        }
        // Each array element gets its own field-3 header, which is unpacked encoding. For example,
        // [5,7] gives two header-and-value pairs, while an empty array writes nothing.
        int[] difficulty = obj.difficulty;
        if (difficulty != null)
        {
            for (int i = 0; i < difficulty.Length; i++)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(difficulty[i], dest);
            }
        }
        int maxDifficultyNumber = obj.maxDifficultyNumber;
        if (maxDifficultyNumber != default(int))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(maxDifficultyNumber, dest);
        }
        string key = obj.key;
        if (key != null)
        {
            // Field 100 stands apart from 1 to 4, so a reader must use this same number.
            ProtoWriter.WriteFieldHeader(100, WireType.String, dest);
            ProtoWriter.WriteString(key, dest);
        }
    }
    /// <summary>
    /// Passes the existing instance, or null, to Read so that decoding can merge into it.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch (key)
        {
            case 0:
                return Read((Data.GameData)value, source);
            case 1:
                return Read((Data.Root)value, source);
            default:
                return null;
        }
    }
    /// <summary>
    /// Reads headers until ReadFieldHeader returns 0, which marks the end of the message or
    /// sub-item. Known fields are assigned, and unknown ones are skipped. Later scalar values
    /// overwrite earlier ones, but repeated field 3 appends.
    /// </summary>
    static Data.GameData Read(Data.GameData obj, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    {
                        // The object is created only when a field arrives, and every path creates
                        // it before returning, so the result is never null.
                        if (obj == null)
                        {
                            obj = new Data.GameData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string dataString;
                        if ((dataString = source.ReadString()) != null)
                        {
                            obj.dataString = dataString;
                        }
                        continue;
                    }
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new Data.GameData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.dataInt = source.ReadInt32();
                        continue;
                    }
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new Data.GameData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        int[] difficulty = obj.difficulty;
                        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
                        // Accepts both encodings. A length-delimited wire type means packed values
                        // inside one sub-item, and any other wire type means repeated headers that
                        // each carry one value.
                        if (source.WireType == WireType.String)
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list.Add(source.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            // Keeps reading values while the next header has the same field
                            // number, and stops without using up a different header.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                list.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(fieldNumber));
                        }
                        int length;
                        if (difficulty == null)
                        {
                            length = 0;
                        }
                        else
                        {
                            length = difficulty.Length;
                        }

                        // Appends rather than replaces. Existing [1,2] plus three new values gives
                        // a five-element array, with the old values at indexes 0 and 1 and the new
                        // ones from index 2.
                        int[] merged = new int[length + list.Count];
                        if (length != 0)
                        {
                            Array.Copy(difficulty, merged, length);
                        }

                        list.CopyTo(merged, length);
                        obj.difficulty = merged;
                        continue;
                    }
                case 4:
                    {
                        if (obj == null)
                        {
                            obj = new Data.GameData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        obj.maxDifficultyNumber = source.ReadInt32();
                        continue;
                    }
                case 100:
                    {
                        if (obj == null)
                        {
                            obj = new Data.GameData();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string key;
                        if ((key = source.ReadString()) != null)
                        {
                            obj.key = key;
                        }
                        continue;
                    }
            }

            // Reached only for field numbers no case handles. The object is still created so that
            // an unknown field alone gives an instance.
            if (obj == null)
            {
                obj = new Data.GameData();
                ProtoReader.NoteObject(obj, source);
            }

            // Throws away the unknown field's value so the next header can be read.
            source.SkipField();
        }
        // Covers an empty message, which still gives a default instance rather than null.
        if (obj == null)
        {
            obj = new Data.GameData();
            ProtoReader.NoteObject(obj, source);
        }

        return obj;
    }
    /// <summary>
    /// Writes the nested GameData as field 1. StartSubItem and EndSubItem set up the length prefix
    /// around the inner fields.
    /// </summary>
    static void Write(Data.Root obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(Data.Root))
        {
            ThrowUnexpectedSubtype(typeof(Data.Root), obj.GetType());
        }
        Data.GameData gameData = obj.gameData;
        if (gameData != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(gameData, dest);
            Write(gameData, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Same lazy-creation loop as the GameData reader. It recognises only field 1, and any other
    /// field is skipped.
    /// </summary>
    static Data.Root Read(Data.Root obj, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new Data.Root();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The token limits the inner Read to this sub-message's bytes, so its loop
                        // ends where the sub-message ends.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // Passes the current gameData in, so a repeated field 1 merges into the
                        // same instance instead of replacing it.
                        Data.GameData gameData = Read(obj.gameData, source);
                        ProtoReader.EndSubItem(token, source);
                        if (gameData != null)
                        {
                            obj.gameData = gameData;
                        }
                        continue;
                    }
            }

            if (obj == null)
            {
                obj = new Data.Root();
                ProtoReader.NoteObject(obj, source);
            }

            source.SkipField();
        }
        if (obj == null)
        {
            obj = new Data.Root();
            ProtoReader.NoteObject(obj, source);
        }

        return obj;
    }
}
