/*
 * Base for domain entities: each instance made with the parameterless constructor gets a random
 * GUID string as its Id, written as an XML attribute.
 */
using System;
using System.Xml.Serialization;

using System.Runtime.Serialization;
using SyroLio.Core;

namespace SyroLio.Domain
{
    public abstract class DomainObject : Observable
    {
        [XmlAttribute]
        public string Id;

        public DomainObject()
        {
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Does not generate a new GUID; Id is left to the deserialization path.
        /// </summary>
        public DomainObject(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// MemberwiseClone copies field by field, so the clone keeps the same Id and shares every
        /// referenced object.
        /// </summary>
        public T ShallowClone<T>()
        {
            return (T)MemberwiseClone();
        }
    }
}
