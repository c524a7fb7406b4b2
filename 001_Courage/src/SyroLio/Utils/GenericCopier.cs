/*
 * Deep-copies an object graph by serializing it with BinaryFormatter into memory and deserializing
 * it back; Serialize throws if any object in the graph is not serializable.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace SyroLio.Utils
{
    static class GenericCopier<T>
    {
        public static T DeepCopy(object objectToCopy)
        {
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                bf.Serialize(ms, objectToCopy);
                // Writing leaves the stream at its end, so it must be rewound before reading.
                ms.Seek(0,SeekOrigin.Begin);
                return (T) bf.Deserialize(ms);
            }
        }
    }
}
