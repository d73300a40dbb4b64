/*
 * Provides zero left-padding that maps null to an empty string, and a byte splitter that Parse
 * uses to cut POS answers into fields.
 */
using System;
using System.Collections.Generic;

namespace LocalServer.Models
{
    public static class Extensions
    {
        /// <summary>
        /// Longer values are not truncated: "7" at width 3 gives "007", while "1234" stays "1234".
        /// </summary>
        public static string PadLeftIfNotNull(this string value, int paddingIfNotNull)
        {
            if (value != null)
            {
                return value.PadLeft(paddingIfNotNull, '0');
            }

            return string.Empty;
        }

        public static string PadLeftIfNotNull(this int? value, int paddingIfNotNull)
        {
            if (value != null)
            {
                return Convert.ToString(value).PadLeft(paddingIfNotNull, '0');
            }

            return string.Empty;
        }

        /// <summary>
        /// n separators yield n + 1 lists, empty ones included; e.g. 1,0,0,2 split on 0 gives [1],
        /// [], [2].
        /// </summary>
        public static IEnumerable<List<byte>> Split(this IEnumerable<byte> source, byte separator)
        {
            var result = new List<byte>(3);
            foreach (byte c in source)
            {
                if (c == separator)
                {
                    yield return result;
                    result = new List<byte>(3);
                }
                else result.Add(c);
            }
            yield return result;
        }
    }
}
