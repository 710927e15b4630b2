using UnityEngine;

namespace SystemExtensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Returns a count of lines using newline
        /// </summary>
        /// <param name="s">The string to count lines for</param>
        /// <returns>The number of lines</returns>
        public static int CountLines(this string s)
        {
            // Counts newline characters and adds one; "a\nb" gives 2, and an empty string gives 1.
            int index = 0, lines = 0;
            while ((index = s.IndexOf('\n', index)) != -1)
            {
                lines++;
                index++;
            }
            return lines + 1;
        }
    }
}
