/*
 * Helpers that turn free text into a file-name-friendly string and a TimeSpan into words.
 * MakeStringFilenameSafe filters each character through IsCharFileNameSafe, which combines a
 * letter-or-digit test with a ContainsChar lookup in a small allow-list.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Shleep_Logger
{
    static class Misc
    {
        /// <summary>
        /// Unsafe characters are dropped, not replaced, so "My:Profile?" becomes "MyProfile", and
        /// text made only of unsafe characters comes back empty.
        /// </summary>
        public static string MakeStringFilenameSafe(string text)
        {
            StringBuilder returnString = new StringBuilder();

            for (int i = 0; i < text.Length; i++)
            {
                
                if (IsCharFileNameSafe(text[i]))
                    returnString.Append(text[i]);
            }

            return returnString.ToString();
        }

        /// <summary>
        /// Lists only the nonzero whole days, hours, minutes and seconds. For example, 1 day 2 h 0
        /// min 0 s builds "1 days, 2 hours, " and the trailing separator is cut to give "1 days, 2
        /// hours". Milliseconds are ignored and a zero span yields an empty string.
        /// </summary>
        public static string ToReadableString(this TimeSpan span)
        {
            string formatted = "{0}{1}{2}{3}";
            string sDays = (span.Days > 0)    ? String.Format("{0:0} days, ", span.Days) : String.Empty;
            string sHours = (span.Hours > 0)  ? String.Format("{0:0} hours, ", span.Hours) : String.Empty;
            string sMinutes = (span.Minutes > 0)   ? String.Format("{0:0} minutes, ", span.Minutes) : String.Empty;
            string sSeconds = (span.Seconds > 0)  ? String.Format("{0:0} seconds", span.Seconds) : String.Empty;

            string returnString = string.Format(formatted, sDays, sHours, sMinutes, sSeconds);

            if (returnString.EndsWith(", "))
                returnString = returnString.Substring(0, returnString.Length-2);

            return returnString;
        }

        public static bool IsCharFileNameSafe(char c)
        {
            char[] patterns = new char[] {' ', '-', '_', '.'};

            bool isCharSafe = ContainsChar(c, patterns);

            // Letters and digits from any script pass; otherwise only space, hyphen, underscore
            // and period are allowed.
            if (Char.IsLetterOrDigit(c))
                return true;
            else
                return isCharSafe;
            
        }

        public static bool ContainsChar(char input, params char[] patterns)
        {
            foreach(char c in patterns)
            {
                if (c == input)
                    return true;
            }
            return false;
        }
    }
}
