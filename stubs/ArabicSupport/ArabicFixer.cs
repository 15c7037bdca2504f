// Stand-in for the ArabicSupport letter-shaping plugin (not served by any registry): reverses right-to-left runs for display, without shaping.
using System;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            char[] chars = str.ToCharArray();
            int i = 0;
            while (i < chars.Length)
            {
                if (!IsRtl(chars[i]))
                {
                    i++;
                    continue;
                }
                // A run takes in the spaces between right-to-left letters, not those after its last one.
                int last = i;
                for (int j = i + 1; j < chars.Length && (IsRtl(chars[j]) || chars[j] == ' '); j++)
                {
                    if (IsRtl(chars[j]))
                    {
                        last = j;
                    }
                }
                Array.Reverse(chars, i, last - i + 1);
                i = last + 1;
            }
            return new string(chars);
        }

        static bool IsRtl(char c)
        {
            return (c >= '\u0600' && c <= '\u06FF') || (c >= '\uFE70' && c <= '\uFEFF');
        }
    }
}
