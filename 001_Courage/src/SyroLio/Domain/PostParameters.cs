/*
 * A read-only bundle of what to post or mail: subject, message, recipient, photo or photo path,
 * link and an HTML flag. Each constructor sets a different subset, and the fields it skips keep
 * their defaults.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace SyroLio.Domain
{
    public sealed class PostParameters
    {
        public readonly string Message;

        public readonly Photo Photo;

        public readonly string Subject;

        public readonly string ToAdress;
        public readonly string PhotoPath;
        public readonly string Link;

        public readonly bool IsHtml;

        /// <summary>
        /// Subject and recipient become empty strings, PhotoPath and Link stay null, and IsHtml is
        /// true.
        /// </summary>
        public PostParameters(string message, Photo photo = null)
        {
            Message = message;
            this.Photo = photo;
            this.Subject = string.Empty;
            this.ToAdress = string.Empty;
            this.IsHtml = true;
        }

        public PostParameters(string subject, string message, Photo photo = null)
        {
            Message = message;
            this.Photo = photo;
            this.Subject = subject;
            this.ToAdress = string.Empty;
            this.IsHtml = true;
        }

        public PostParameters(string subject, string message, string toAdress, Photo photo = null)
        {
            Message = message;
            this.Photo = photo;
            this.Subject = subject;
            this.ToAdress = toAdress;
            this.IsHtml = true;
        }

        /// <summary>
        /// The only constructor that lets IsHtml be false.
        /// </summary>
        public PostParameters(string subject, string message, string toAdress, bool isHtml)
        {
            Message = message;
            this.Subject = subject;
            this.ToAdress = toAdress;
            this.Photo = null;
            this.IsHtml = isHtml;
        }

        /// <summary>
        /// Passing four strings picks this overload over the recipient one, so the third argument
        /// is a photo path and not an address. Photo and ToAdress stay null here, not empty.
        /// </summary>
        public PostParameters(string subject, string message, string photoPath, string link)
        {
            Message = message;
            Subject = subject;
            Link = link;
            PhotoPath = photoPath;
            IsHtml = true;
        }
    }
}
