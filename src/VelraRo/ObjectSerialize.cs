using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VelraRo
{
    public class ObjectSerialize
    {
        /// <summary>
        ///     Object to string.
        ///     Serializes an object into a string.
        ///     The object is serialized to a byte array and converted to a ASCII value string.
        /// </summary>
        public static String ObjectToString(Object o)
        {
            // A null object or a type not marked serializable gives null here, which becomes an
            // empty string.
            var b = SerializeObjectToByteArray(o);
            if (b != null)
            {
                return ByteArrayToString(b);
            }
            return String.Empty;
        }

        /// <summary>
        ///     String to object.
        ///     Deserializes string into an object.
        ///     The string is converted into a byte array and deserialized.
        /// </summary>
        public static Object StringToObject(String s)
        {
            var b = StringToByteArray(s);
            return DeserializeObjectFromByteArray(b);
        }


        /// <summary>
        ///     Bytes array to hex string.
        ///     Byte array 0x01, 0x11, 0x23, 0x4F is converted into ASCII value string =
        ///     "01|11|23|4f|".
        /// </summary>
        public static String ByteArrayToString(Byte[] bytes)
        {
            var b = new System.Text.StringBuilder();
            for (var i = 0; i < bytes.Length; i++)
            {
                // Each byte becomes two lowercase hex digits plus '|', so 0x4F gives "4f|" and n
                // bytes give 3n characters.
                b.Append(String.Format("{0,2:x2}|", bytes[i]));
            }
            return b.ToString();
        }

        /// <summary>
        ///     Hex string to bytes array.
        ///     Converts ASCII value string "01|11|23|4f|" into an bytearray =
        ///     0x01, 0x11, 0x23, 0x4F.
        /// </summary>
        public static Byte[] StringToByteArray(String s)
        {
            var tempList = new ArrayList();
            var items = s.Split('|');
            // Split leaves an empty item after the final '|', hence Length - 1. "01|4f|" gives 2
            // bytes, and text without a trailing '|' loses its last item.
            for (var i = 0; i < items.Length - 1; i++)
            {
                // A non-hex item throws FormatException here.
                tempList.Add(Convert.ToByte(items[i], 16));
            }
            return tempList.ToArray(typeof (byte)) as Byte[];
        }

        /// <summary>
        ///     Object to bytes array.
        ///     Serializes an object into a byte array.
        ///     Use BinaryFormatter and MemoryStream for serialization.
        /// </summary>
        public static Byte[] SerializeObjectToByteArray(Object obj)
        {
            // Use Stream.
            MemoryStream stream = new MemoryStream();
            var fmt = new BinaryFormatter();
            // With Simple style, the assembly is named without version info, so data can be read
            // back by another build.
            fmt.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            Byte[] bytes = null;
            if (obj != null && stream != null && fmt != null && obj.GetType().IsSerializable)
            {
                try
                {
                    fmt.Serialize(stream, obj);
                    stream.Flush();
                    stream.Position = 0; //tell it where to start from
                    bytes = stream.ToArray();
                }
                catch (Exception exc)
                {
                    // Any failure is rethrown as a plain Exception with the original as the inner
                    // exception.
                    throw new Exception("Object not serializable!", exc);
                }
                finally
                {
                    stream.Close();
                }
            }
            return bytes;
        }

        /// <summary>
        ///     Bytes array to object.
        ///     Deserializes an object from a byte array.
        ///     Use BinaryFormatter and MemoryStream for deserialization.
        /// </summary>
        public static Object DeserializeObjectFromByteArray(Byte[] bytes)
        {
            // Use Stream.
            MemoryStream stream = new MemoryStream();
            var fmt = new BinaryFormatter();
            fmt.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            Object obj = null;
            // An empty array still reaches Deserialize and ends in the exception below, while only
            // null returns null.
            if (bytes != null && stream != null && fmt != null)
            {
                try
                {
                    stream.Write(bytes, 0, bytes.GetLength(0));
                    stream.Flush();
                    stream.Position = 0; //tell it where to start from
                    // The caller casts the result, so an object of another type comes back as null
                    // there.
                    obj = fmt.Deserialize(stream);
                }
                catch (Exception exc)
                {
                    throw new Exception("Object not deserializable!", exc);
                }
                finally
                {
                    stream.Close();
                }
            }
            return obj;
        }
    }
}
