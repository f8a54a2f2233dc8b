/*
 * Small text utilities: left padding, random strings drawn from a cryptographic generator, hex
 * SHA-256 digests, and shortening text either to a character count or to what fits on one rendered
 * line of a WinForms control. All padding, alphabet, format and suffix text comes from
 * StringTable.
 */
namespace AcuClient
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using System.Drawing;
    using App.Strings;
    using System.Text;

    public static class StringHelper
    {
        public static string PadLeftTo(string text, int length)
        {
            if (length < 0)
                throw new Exception(StringTable.GetString647());
            // Null, blank or already long enough text is returned unchanged. Otherwise the table
            // string is prepended once for each missing character, so "7" padded to 3 gets two
            // copies.
            if (string.IsNullOrWhiteSpace(text) || text.Length >= length)
                return text;
            int missing = length - text.Length;
            var res = string.Concat(Enumerable.Repeat(StringTable.GetString149(), missing)) + text;
            return res;
        }

        public static string RandomString(int length)
        {
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                string chars = StringTable.GetString648();
                // Enumerable.Repeat yields the character pool length times, and each copy gives
                // one character at a random index. A length of 0 gives an empty string, and a
                // negative length makes Repeat throw.
                var res = new string(Enumerable.Repeat(chars, length).Select(pool => pool[NextIndex(random, pool.Length)]).ToArray());
                return res;
            }
        }

        private static int NextIndex(RandomNumberGenerator random, int max)
        {
            byte[] buffer = new byte[4];
            random.GetBytes(buffer);
            // Four random bytes form an unsigned 32-bit number, and its remainder by max is an
            // index from 0 to max - 1.
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)max);
        }

        public static string Sha256Hex(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // The text is hashed as UTF-8, and each of the 32 hash bytes is appended using the
                // table's format string. A null text makes GetBytes throw.
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder builder = new StringBuilder();
                for (int index = 0; index < hash.Length; index++)
                {
                    builder.Append(hash[index].ToString(StringTable.GetString649()));
                }
                return builder.ToString();
            }
        }

        public static string TruncateToHeight(Control control, string text, int width, Font font = null)
        {
            if (font == null)
                font = control.Font;
            using (Graphics graphics = control.CreateGraphics())
            {
                String sample = StringTable.GetString650();
                // A sample measured at a very wide layout width gives the height of one line,
                // which is the limit the result must fit.
                SizeF size = graphics.MeasureString(sample, font, 10000);
                int lineHeight = (int)Math.Ceiling(size.Height);
                size = graphics.MeasureString(text, font, width);
                int height = (int)Math.Ceiling(size.Height);
                if (height == lineHeight)
                    return text;
                int high = text.Length;
                int low = 0;
                int middle = 0;
                String result = StringTable.GetString651();
                // Binary search for the longest prefix that still fits in one line with the suffix
                // appended. It relies on the height never shrinking as the prefix grows. If even
                // the bare suffix is too tall, the starting result, which is the suffix alone, is
                // returned.
                while (low <= high)
                {
                    middle = (high + low) / 2;
                    String candidate = text.Substring(0, middle) + StringTable.GetString651();
                    size = graphics.MeasureString(candidate, font, width);
                    height = (int)Math.Ceiling(size.Height);
                    if (height > lineHeight)
                    {
                        high = middle - 1;
                        continue;
                    }
                    result = candidate;
                    low = middle + 1;
                }
                return result;
            }
        }

        public static string Truncate(string text, int maxLength)
        {
            // Longer text is cut to maxLength characters, and the table's format string is
            // appended with the original length. So a 100-character text at maxLength 10 keeps 10
            // characters and reports 100.
            return text == null || text.Length <= maxLength ? text : text.Substring(0, maxLength) + String.Format(StringTable.GetString652(), text.Length);
        }
    }
}
