// Stand-in for the SaveGameFree serializers: ISaveGameSerializer and a binary serializer of the
// values the game saves (bool, int, string), each written as a one-byte type tag and the value.
using System;
using System.IO;

namespace BayatGames.SaveGameFree.Serializers
{
    public interface ISaveGameSerializer
    {
        void Serialize<T>(T obj, Stream stream);
        T Deserialize<T>(Stream stream);
    }

    public class SaveGameBinarySerializer : ISaveGameSerializer
    {
        public void Serialize<T>(T obj, Stream stream)
        {
            using (var writer = new BinaryWriter(stream))
            {
                switch (obj)
                {
                    case bool b: writer.Write('b'); writer.Write(b); break;
                    case int i: writer.Write('i'); writer.Write(i); break;
                    case string s: writer.Write('s'); writer.Write(s); break;
                    default: throw new NotSupportedException("SaveGame cannot save a " + typeof(T));
                }
            }
        }

        // Throws (InvalidCastException) when the saved value is not a T.
        public T Deserialize<T>(Stream stream)
        {
            using (var reader = new BinaryReader(stream))
            {
                char tag = reader.ReadChar();
                object value = tag == 'b' ? reader.ReadBoolean()
                    : tag == 'i' ? reader.ReadInt32()
                    : tag == 's' ? reader.ReadString()
                    : throw new InvalidDataException("unknown save tag " + tag);
                return (T)value;
            }
        }
    }
}
