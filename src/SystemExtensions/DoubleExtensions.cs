using System;
using System.Globalization;

namespace SystemExtensions
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Short-scale names from a million (1e6) up, each a thousand times the one before.
        /// </summary>
        private static readonly string[] scaleNames = { "Million", "Billion", "Trillion", "Quadrillion", "Quintillion", "Sextillion", "Septillion", "Octillion", "Nonillion", "Decillion", "Undecillion", "Duodecillion", "Tredecillion", "Quattuordecillion", "Quindecillion" };

        /// <summary>
        /// Amounts under a million read as plain numbers with group separators and at most two
        /// decimals ("1,234.5"); larger ones with two decimals and their name ("1.50 Million").
        /// </summary>
        public static string MakeString(this double value)
        {
            if (Math.Abs(value) < 1e6)
            {
                return value.ToString("#,0.##", CultureInfo.InvariantCulture);
            }
            int index = Math.Min((int)Math.Floor(Math.Log10(Math.Abs(value)) / 3) - 2, scaleNames.Length - 1);
            double scaled = value / Math.Pow(10, 3 * (index + 2));
            if (Math.Abs(Math.Round(scaled, 2)) >= 1000 && index < scaleNames.Length - 1)
            {
                index++;
                scaled /= 1000;
            }
            return scaled.ToString("0.00", CultureInfo.InvariantCulture) + " " + scaleNames[index];
        }

        /// <summary>
        /// Reads a plain number, or a number followed by a scale name in any case ("2.5 million"),
        /// into value. Returns false, leaving value as it was, for anything else.
        /// </summary>
        public static bool TryExtendedParse(this string text, ref double value)
        {
            string[] parts = (text ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            double number;
            if (parts.Length == 0 || parts.Length > 2 || !double.TryParse(parts[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }
            if (parts.Length == 2)
            {
                int index = Array.FindIndex(scaleNames, name => name.Equals(parts[1], StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                {
                    return false;
                }
                number *= Math.Pow(10, 3 * (index + 2));
            }
            value = number;
            return true;
        }
    }
}
