/*
 * String extensions: RtlFix swaps two characters for other forms, runs ArabicFixer.Fix, then maps
 * one character back; IsRtl reports whether any character lies in either of two inclusive code
 * ranges.
 */
using ArabicSupport;

namespace RTL.Utils
{
    public static class UPersianUtils
    {
        public static string RtlFix(this string str)
        {
            str = str.Replace('ی','ﻱ');
            str = str.Replace('ک','ﻙ');
            str = ArabicFixer.Fix(str, true, false);
            str = str.Replace('ﺃ', 'آ');
            return str;
        }

        public static bool IsRtl(this string str)
        {
            var rtl = false;

            // Stops at the first match; an empty string gives false.
            foreach (var c in str)
                if ((c >= 1536 && c <= 1791) ||
                    (c >= 65136 && c <= 65279))
                {
                    rtl = true;
                    break;
                }

            return rtl;
        }
    }
}
