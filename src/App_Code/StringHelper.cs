/*
 * Turns text into Base64 of its UTF-8 bytes and back again, as B_Admin does for the LoginName
 * cookie value.
 */
using System;
using System.Text;

namespace EvreTix.Common
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public static class StringHelper
    {
        public static string Base64StringEncode(string input)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(input));
        }

        public static string Base64StringDecode(string input)
        {
            // Throws FormatException when the input is not valid Base64.
            return Encoding.UTF8.GetString(Convert.FromBase64String(input));
        }
    }
}
