using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Linq;

namespace AutomationManager.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Serializes each object to a XML element
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="obj">The object to be serialized</param>
        /// <returns> Returns the XML root element of the serialized object</returns>
        public static XElement ToXElement<T>(this T obj)
        {
            // Uses the static type T, so a derived instance passed as a base T needs its known
            // types registered or WriteObject throws.
            var xmlSerializer = new DataContractSerializer(typeof(T));
            XDocument xDoc = new XDocument();
            // Disposing the writer flushes it into xDoc, so Root is read only after that.
            using (var xmlWriter = xDoc.CreateWriter())
            {
                xmlSerializer.WriteObject(xmlWriter, obj);
            }
            return xDoc.Root;
        }

        /// <summary>
        /// Deserializes a given object
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="xElement">Object to be deserialized</param>
        /// <returns></returns>
        public static T FromXElement<T>(this XElement xElement)
        {
            // Goes through UTF-8 text so the serializer can read the element as a stream; the root
            // name and namespace must match the contract of T.
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xElement.ToString())))
            {
                var xmlSerializer = new DataContractSerializer(typeof(T));
                return (T)xmlSerializer.ReadObject(memoryStream);
            }
        }
    }
}
