/*
 * Abstracts how an object is written to and read back from a stream, paired with a file extension
 * for its format. The XML policy builds a new XmlSerializer from the static type T on every Store
 * and Restore call.
 */
using System.IO;
using System.Xml.Serialization;

namespace SyroLio.Data.Serialization
{
    public abstract class SerializationPolicy
    {
        public abstract string FileExtention { get; }

        public abstract void Store<T>(T item, Stream stream);

        public abstract T Restore<T>(Stream stream);
    }

    public sealed class XmlSerializationPolicy : SerializationPolicy
    {
        public override string FileExtention
        {
            get { return "xml"; }
        }

        public override T Restore<T>(Stream stream)
        {
            var xs = new XmlSerializer(typeof (T));
            // Restore needs the same T that Store used, since the serializer is built from
            // typeof(T) and not from the stream's contents.
            return (T) xs.Deserialize(stream);
        }

        public override void Store<T>(T item, Stream stream)
        {
            var xs = new XmlSerializer(typeof (T));
            xs.Serialize(stream, item);
        }
    }
}
