using System.Linq;
using System.Text.RegularExpressions;

namespace ObnoVex
{
    public static class Util
    {
        /// <summary>
        /// Returns the number in s, or def when s is not a whole number.
        /// </summary>
        public static int SafeToInt(string s, int def)
        {
            int value;
            return int.TryParse(s, out value) ? value : def;
        }

        /// <summary>
        /// True for four dot-separated numbers from 0 to 255, such as 192.168.0.1.
        /// </summary>
        public static bool isValidIpAddress(string s)
        {
            var parts = s.Split('.');
            return parts.Length == 4 && parts.All(p => Regex.IsMatch(p, @"^[0-9]{1,3}\z") && int.Parse(p) <= 255);
        }
    }
}
