// Stand-in for Unity's WWW: file:// URLs read the local file at once; any other URL fails with "no network".
using System;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private const string kFileScheme = "file://";

        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url)
        {
            bytes = new byte[0];
            if (url.StartsWith(kFileScheme, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    bytes = File.ReadAllBytes(url.Substring(kFileScheme.Length));
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    error = e.Message;
                }
            }
            else
            {
                error = "no network";
            }
            isDone = true;
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        // Like Unity, each read makes a new texture from the loaded image.
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where disposing a WWW aborts its request and frees
        /// what it loaded.
        /// </summary>
        public void Dispose()
        {
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
