// Stand-in for the platform's compression helpers: zlib streams (RFC 1950: header 78 9C,
// deflate data, Adler-32) and zip archives, on System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace BraraRia.N_COMPRESS
{
    public static class ZlibCompress
    {
        public static byte[] CompressBytes(byte[] data)
        {
            if (data == null) return null;
            using (var ms = new MemoryStream())
            {
                ms.WriteByte(0x78);
                ms.WriteByte(0x9C);
                using (var d = new DeflateStream(ms, CompressionLevel.Optimal, true))
                    d.Write(data, 0, data.Length);
                uint adler = Adler32(data);
                ms.WriteByte((byte)(adler >> 24));
                ms.WriteByte((byte)(adler >> 16));
                ms.WriteByte((byte)(adler >> 8));
                ms.WriteByte((byte)adler);
                return ms.ToArray();
            }
        }

        public static byte[] DecompressBytes(byte[] data)
        {
            if (data == null) return null;
            if (data.Length < 6 || (data[0] & 0x0F) != 8 || ((data[0] << 8) | data[1]) % 31 != 0)
                throw new InvalidDataException("不是zlib格式的数据");
            byte[] result;
            using (var input = new MemoryStream(data, 2, data.Length - 6))
            using (var d = new DeflateStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                d.CopyTo(output);
                result = output.ToArray();
            }
            int n = data.Length;
            uint expected = (uint)(data[n - 4] << 24 | data[n - 3] << 16 | data[n - 2] << 8 | data[n - 1]);
            if (expected != Adler32(result)) throw new InvalidDataException("zlib数据校验失败");
            return result;
        }

        private static uint Adler32(byte[] data)
        {
            uint a = 1, b = 0;
            foreach (byte x in data)
            {
                a = (a + x) % 65521;
                b = (b + a) % 65521;
            }
            return (b << 16) | a;
        }
    }

    /// <summary>Zip archives of one entry (the bytes) or several files.</summary>
    public static class ZipCompress
    {
        public static byte[] CompressBytes(byte[] data, string entryName = "data")
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (var s = zip.CreateEntry(entryName).Open())
                    s.Write(data, 0, data.Length);
                return ms.ToArray();
            }
        }

        /// <summary>The contents of the first entry of a zip archive.</summary>
        public static byte[] DecompressBytes(byte[] data)
        {
            using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
            {
                if (zip.Entries.Count == 0) return new byte[0];
                using (var s = zip.Entries[0].Open())
                using (var output = new MemoryStream())
                {
                    s.CopyTo(output);
                    return output.ToArray();
                }
            }
        }
    }
}

namespace BraraRia.N_MISPROAS.Compress
{
    /// <summary>The same zlib helper under the service layer's namespace, which some pages import.</summary>
    public static class ZlibCompress
    {
        public static byte[] CompressBytes(byte[] data) { return BraraRia.N_COMPRESS.ZlibCompress.CompressBytes(data); }
        public static byte[] DecompressBytes(byte[] data) { return BraraRia.N_COMPRESS.ZlibCompress.DecompressBytes(data); }
    }
}
