/*
 * A serializable abstract base with an empty default constructor and an empty (SerializationInfo,
 * StreamingContext) constructor for subclasses.
 */
using System;
using System.Runtime.Serialization;

namespace SyroLio.Data.Serialization
{
    [Serializable]
    public abstract class BinarySerializableObject
    {
        protected BinarySerializableObject()
        {
        }

        protected BinarySerializableObject(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
