/*
 * Connects streams to JSonSerializer for Config: Store writes the whole JSON text in one call, and
 * Restore reads the stream to its end before parsing.
 */
using System.IO;
using System.Text;
using SyroLio.Core;

namespace SyroLio.Data.Serialization
{
    /// <summary>
    /// UTF-8 JSON through JSonSerializer; the stream is left open.
    /// </summary>
    public sealed class JSonSerializationPolicy : SerializationPolicy
    {
        public override string FileExtention
        {
            get { return "json"; }
        }

        public override void Store<T>(T item, Stream stream)
        {
            // UTF8Encoding(false) writes no byte-order mark, and the final true leaves the
            // caller's stream open after disposing the writer flushes it.
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            {
                writer.Write(JSonSerializer.Serialize(item));
            }
        }

        public override T Restore<T>(Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
            {
                return JSonSerializer.Deserialize<T>(reader.ReadToEnd());
            }
        }
    }
}
