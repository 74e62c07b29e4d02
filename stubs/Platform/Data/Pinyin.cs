// Stand-in for the platform's pinyin-initial lookup behind CMISproConvert.ConvertZJM: the first
// letter of a Chinese character's reading, found from its place in the GB2312 level-1 table
// (ordered by pinyin).
using System.Text;

namespace BraraRia.N_MISPRO.Utility
{
    internal static class Pinyin
    {
        private static readonly int[] Starts =
        {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA,
        };
        private const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";
        private static Encoding _gb;

        /// <summary>Initial letter, or '\0' for a character outside the level-1 table.</summary>
        public static char Initial(char c)
        {
            if (_gb == null) _gb = Encoding.GetEncoding(936);
            byte[] b = _gb.GetBytes(new[] { c });
            if (b.Length != 2) return '\0';
            int code = b[0] << 8 | b[1];
            for (int i = Letters.Length - 1; i >= 0; i--)
                if (code >= Starts[i] && code < Starts[i + 1]) return Letters[i];
            return '\0';
        }
    }
}
