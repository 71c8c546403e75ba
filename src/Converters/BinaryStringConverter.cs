using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace AutomationManager.Common.Converters
{
    public class BinaryStringConverter
    {
        /// <summary>
        /// Serializes a given instance to string object using BinaryFormatter.
        /// </summary>
        /// <param name="toSerialize">Object to be serialized</param>
        /// <returns></returns>
        public string Serialize(object toSerialize)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using (MemoryStream memStream = new MemoryStream())
            {
                // Every type in the object graph must be marked serializable, or this throws.
                binaryFormatter.Serialize(memStream, toSerialize);
                // Base64 keeps the binary payload storable as text, and Deserialize expects
                // exactly this encoding.
                return Convert.ToBase64String(memStream.ToArray());
            }
        }

        /// <summary>
        /// Deserializes an object from a string
        /// </summary>
        /// <typeparam name="T">Desired object type</typeparam>
        /// <param name="serialized">Object to be deserialized</param>
        /// <returns></returns>
        public T Deserialize<T>(string serialized)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // Input that is not valid Base64 throws FormatException before anything is
            // deserialized.
            byte[] bytes = Convert.FromBase64String(serialized);
            using (MemoryStream memStream = new MemoryStream(bytes))
            {
                // Throws InvalidCastException when the stored object is not a T.
                return (T)binaryFormatter.Deserialize(memStream);
            }
        }
    }
}
