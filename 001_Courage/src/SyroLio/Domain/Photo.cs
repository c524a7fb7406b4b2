/*
 * Photo metadata written as XML attributes, with IsTemp left out of the XML. GetFilePath resolves
 * FileName against the application's data folder.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Action = System.Action;

namespace SyroLio.Domain
{
    public sealed class Photo : DomainObject
    {
        [XmlAttribute]
        public string FileName;

        [XmlAttribute]
        public DateTime CreatedDate;

        [XmlIgnore]
        public bool IsTemp;

        /// <summary>
        /// A rooted FileName makes Path.Combine return it unchanged, and a null one throws.
        /// </summary>
        public static string GetFilePath(Photo photo)
        {
            return Path.Combine(Application.dataPath, photo.FileName);
        }
    }
}
