// Stands in for UnityEngine.Texture, Texture2D, RenderTexture and their format enums. Textures hold
// Color pixels (row 0 at the bottom). Nothing renders, so a RenderTexture keeps its clear colour.
// EncodeToPNG writes a real PNG (8-bit RGBA, unfiltered rows); LoadImage reads that form back and
// takes its size.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 }
    public enum RenderTextureFormat { ARGB32 }
    public enum RenderTextureReadWrite { Linear }

    public class Texture : Object
    {
        internal Color[] pixels = new Color[0];
        public int width { get; private set; }
        public int height { get; private set; }

        internal void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) { Resize(width, height); }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
            : this(width, height, depth) { }
    }

    public class Texture2D : Texture
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] crcTable;

        public Texture2D(int width, int height) { Resize(width, height); }

        /// <summary>
        /// textureFormat and mipChain are ignored in this stub, so no mip levels are made, unlike
        /// Unity, where mipChain true gives the texture a mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        // Pixels live in memory only; there is no GPU copy to update.
        public void Apply() { }

        // Copies from RenderTexture.active (with none, nothing was drawn and nothing is copied);
        // pixels outside either texture are skipped.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            if (from == null) return;
            int sx = (int)source.x, sy = (int)source.y;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int fx = sx + x, fy = sy + y, tx = destX + x, ty = destY + y;
                    if (fx < 0 || fy < 0 || fx >= from.width || fy >= from.height || tx < 0 || ty < 0 || tx >= width || ty >= height) continue;
                    pixels[ty * width + tx] = from.pixels[fy * from.width + fx];
                }
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    raw.Write(new[] { ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a) });
                }
            }
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 6;
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);

            var png = new MemoryStream();
            png.Write(Signature);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Only the form EncodeToPNG writes is decoded here: 8-bit RGBA, not interlaced, and every
        /// row unfiltered. Any other PNG, and any JPG, gives false in this stub, unlike Unity,
        /// which decodes PNG and JPG data in general.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 8 || !data.AsSpan(0, 8).SequenceEqual(Signature)) return false;
            int w = 0, h = 0;
            var packed = new MemoryStream();
            for (int at = 8; at + 8 <= data.Length;)
            {
                int length = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(at));
                string type = Encoding.ASCII.GetString(data, at + 4, 4);
                var body = data.AsSpan(at + 8, length);
                if (type == "IHDR")
                {
                    w = BinaryPrimitives.ReadInt32BigEndian(body);
                    h = BinaryPrimitives.ReadInt32BigEndian(body.Slice(4));
                    if (body[8] != 8 || body[9] != 6 || body[12] != 0) return false;
                }
                else if (type == "IDAT") packed.Write(body);
                at += 12 + length;
            }
            var raw = new MemoryStream();
            packed.Position = 0;
            using (var z = new ZLibStream(packed, CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] rows = raw.ToArray();
            int stride = 1 + 4 * w;
            if (rows.Length < stride * h) return false;
            Resize(w, h);
            for (int r = 0; r < h; r++)
            {
                if (rows[r * stride] != 0) return false;
                for (int x = 0; x < w; x++)
                {
                    int i = r * stride + 1 + 4 * x;
                    pixels[(h - 1 - r) * w + x] = new Color(rows[i] / 255f, rows[i + 1] / 255f, rows[i + 2] / 255f, rows[i + 3] / 255f);
                }
            }
            return true;
        }

        static byte ToByte(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255f);

        static void WriteChunk(Stream png, string type, byte[] body)
        {
            var head = new byte[8];
            BinaryPrimitives.WriteInt32BigEndian(head, body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            png.Write(head);
            png.Write(body);
            var crc = new byte[4];
            BinaryPrimitives.WriteUInt32BigEndian(crc, Crc(head.AsSpan(4), body));
            png.Write(crc);
        }

        // CRC-32 (polynomial 0xEDB88320) over the chunk type and data.
        static uint Crc(ReadOnlySpan<byte> type, byte[] body)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in type) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            foreach (byte b in body) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
