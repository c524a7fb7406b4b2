// Stand-in for Unity's Texture, Texture2D and TextureFormat (pixels kept in memory, real PNG encoding/decoding).
using System;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object, IBlankAsset
    {
        public int width { get; set; }
        public int height { get; set; }
        public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }

        public void InitBlank(JsonElement json)
        {
            if (json.TryGetProperty("width", out JsonElement w) && json.TryGetProperty("height", out JsonElement h))
            {
                width = w.GetInt32();
                height = h.GetInt32();
            }
        }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }
        // RGBA, 4 bytes a pixel, row 0 at the bottom as in Unity.
        byte[] _pixels;

        Texture2D() { format = TextureFormat.RGBA32; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// mipChain is ignored, so no mip levels exist, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            _pixels = new byte[width * height * 4];
        }

        internal byte[] Pixels
        {
            get
            {
                if (_pixels == null || _pixels.Length != width * height * 4) _pixels = new byte[width * height * 4];
                return _pixels;
            }
        }

        // Copies from the screen image that Camera renders now (the back buffer at end of frame).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Pixels outside the screen or this texture are skipped silently, where Unity logs an
            // out-of-bounds error.
            byte[] screen = Camera.RenderScreen();
            int sw = Screen.width, sh = Screen.height, x0 = (int)source.x, y0 = (int)source.y;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = x0 + x, sy = y0 + y, dx = destX + x, dy = destY + y;
                    if (sx < 0 || sy < 0 || sx >= sw || sy >= sh || dx < 0 || dy < 0 || dx >= width || dy >= height) continue;
                    Array.Copy(screen, (sy * sw + sx) * 4, Pixels, (dy * width + dx) * 4, 4);
                }
            }
            if (format == TextureFormat.RGB24)
            {
                for (int i = 3; i < Pixels.Length; i += 4) Pixels[i] = 255;
            }
        }

        // Uploads to the GPU in Unity; the stand-in has no GPU copy.
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            int ch = format == TextureFormat.RGB24 ? 3 : 4;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++) z.Write(Pixels, (y * width + x) * 4, ch);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BE(ihdr, 0, width);
            BE(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = (byte)(ch == 3 ? 2 : 6);
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Reads 8-bit RGB/RGBA non-interlaced PNGs (what EncodeToPNG writes) and resizes the texture to it.
        public bool LoadImage(byte[] data)
        {
            // Unity also loads JPG and more PNG kinds and switches the texture's format to suit
            // the image; here format is kept as it was.
            if (data == null || data.Length < 8 || data[1] != 'P') return false;
            int w = 0, h = 0, ch = 0, pos = 8;
            var idat = new MemoryStream();
            while (pos + 8 <= data.Length)
            {
                int len = data[pos] << 24 | data[pos + 1] << 16 | data[pos + 2] << 8 | data[pos + 3];
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IHDR")
                {
                    w = data[pos + 8] << 24 | data[pos + 9] << 16 | data[pos + 10] << 8 | data[pos + 11];
                    h = data[pos + 12] << 24 | data[pos + 13] << 16 | data[pos + 14] << 8 | data[pos + 15];
                    ch = data[pos + 17] == 6 ? 4 : data[pos + 17] == 2 ? 3 : 0;
                    if (data[pos + 16] != 8 || ch == 0 || data[pos + 20] != 0) return false;
                }
                else if (type == "IDAT") idat.Write(data, pos + 8, len);
                pos += 12 + len;
            }
            idat.Position = 0;
            var rows = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(rows);
            byte[] f = rows.ToArray();
            int stride = w * ch;
            var cur = new byte[stride];
            var prev = new byte[stride];
            var px = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
            {
                int o = y * (stride + 1), ft = f[o];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= ch ? cur[i - ch] : 0, b = prev[i], c = i >= ch ? prev[i - ch] : 0, p = a + b - c;
                    int pr = Math.Abs(p - a) <= Math.Abs(p - b) && Math.Abs(p - a) <= Math.Abs(p - c) ? a : Math.Abs(p - b) <= Math.Abs(p - c) ? b : c;
                    int add = ft == 1 ? a : ft == 2 ? b : ft == 3 ? (a + b) / 2 : ft == 4 ? pr : 0;
                    cur[i] = (byte)(f[o + 1 + i] + add);
                }
                for (int x = 0; x < w; x++)
                {
                    int d = ((h - 1 - y) * w + x) * 4;
                    px[d] = cur[x * ch];
                    px[d + 1] = cur[x * ch + 1];
                    px[d + 2] = cur[x * ch + 2];
                    px[d + 3] = ch == 4 ? cur[x * ch + 3] : (byte)255;
                }
                (prev, cur) = (cur, prev);
            }
            width = w;
            height = h;
            _pixels = px;
            return true;
        }

        static void BE(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] body)
        {
            var head = new byte[8];
            BE(head, 0, body.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + body.Length; i++)
            {
                crc ^= i < 8 ? head[i] : body[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            var tail = new byte[4];
            BE(tail, 0, (int)~crc);
            s.Write(tail);
        }
    }
}
