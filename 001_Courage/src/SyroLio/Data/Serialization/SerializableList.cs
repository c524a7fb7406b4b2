/*
 * Serializes a generic list through ISerializable by storing its elements as one array under the
 * key "1", then rebuilding the list from that array.
 */
using System.Collections.Generic;

using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SyroLio.Data.Serialization
{
    [Serializable()]
    public class SerializableList<T> : List<T>, ISerializable
    {
        public SerializableList(SerializationInfo info, StreamingContext context)
        {
            // The key and element type must match those written in GetObjectData, or reading the
            // list back fails.
            AddRange((T[])info.GetValue("1", typeof(T[])));
        }

        public SerializableList() : base() { }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("1", ToArray());
        }
    }
}
