/*
 * Provides two extension helpers that work on a value of any type. CheckNotNull calls a factory
 * that returns an object, such as an anonymous object whose properties carry the arguments to
 * check, and throws as soon as any of that object's public properties reads as null.
 * SerializeObject writes a non-null value with DataContractSerializer into a memory stream, then
 * decodes the bytes as UTF-8 to give XML text. A null value gives null back.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace DataUp.Excel.Common
{
    public static class ObjectExtensions
    {
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "o", Justification = "Need to have check null for all objects.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "We are validating this parameter using reflection.")]
        public static void CheckNotNull<T>(this T o, Func<object> parameters)
        {
            // The properties come from the runtime type of the returned object, so new { name, id
            // } yields properties name and id to check.
            var objectCollection = parameters();

            // Gets all the properties. 
            var allProperties = objectCollection.GetType().GetProperties();

            // Gets all the properties whose values are null..
            var nullProperties = from p in allProperties
                                 where p.GetValue(objectCollection, null) == null
                                 select p.Name;

            // One null property is enough to throw. With new { a = x, b = (string)null } the query
            // yields b. An object with no properties never throws.
            if (nullProperties.Count() > 0)
            {
                throw new Exception("Item Not Exists");
            }
        }

        /// <summary>
        /// Method to serialize an object to string
        /// </summary>
        /// <typeparam name="T">Type of object to serialize.</typeparam>
        /// <param name="obj">Object instance tp be serialized.</param>
        /// <param name="rootName">Name of the root node.</param>
        /// <returns>String containing the serialized XML</returns>
        public static string SerializeObject<T>(this T obj, string rootName)
        {
            DataContractSerializer serializer;
            // The serializer is built from the declared type T, not from the value's runtime type.
            if (obj != null)
            {
                if (string.IsNullOrWhiteSpace(rootName))
                {
                    serializer = new DataContractSerializer(typeof(T));
                }
                else
                {
                    // A non-blank rootName names the root element, with an empty root namespace. A
                    // blank or whitespace name keeps the root name and namespace that the data
                    // contract gives.
                    serializer = new DataContractSerializer(typeof(T), rootName, string.Empty);
                }

                byte[] buffer;

                using (var memoryStream = new MemoryStream())
                {
                    serializer.WriteObject(memoryStream, obj);
                    // Rewinding to the start lets the read below copy the bytes just written, not
                    // an empty tail.
                    memoryStream.Position = 0;
                    buffer = new byte[memoryStream.Length];
                    memoryStream.Read(buffer, 0, Convert.ToInt32(memoryStream.Length));
                }

                // When it writes to a Stream, DataContractSerializer encodes the XML as UTF-8, so
                // decoding with UTF-8 gives back the XML text.
                return new UTF8Encoding().GetString(buffer);
            }

            return null;
        }
    }
}
