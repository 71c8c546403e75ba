/*
 * Converts between byte arrays and upper-case hex text, two characters per byte, high nibble
 * first.
 */
using System;

namespace AutomationManager.Common.Extensions
{
    public static class ConversionExtensions
    {
        private static readonly char[] hexDigits = {
                                      '0', '1', '2', '3', '4', '5', '6', '7',
                                      '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

        public static string ToHexString(this byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }
            char[] chars = new char[bytes.Length * 2];
            int i = 0;
            foreach (byte b in bytes)
            {
                // The top four bits pick the first digit and the low four the second: 0xAB (171)
                // gives 171>>4=10, 'A', and 171&15=11, 'B'.
                chars[i++] = hexDigits[b >> 4];
                chars[i++] = hexDigits[b & 0xF];
            }
            return new string(chars);
        }

        public static byte[] HexStringToByteArray(this string hexString)
        {
            if (hexString == null)
            {
                throw new ArgumentNullException(nameof(hexString));
            }
            // Upper-casing lets lowercase hex letters take the letter branch below.
            hexString = hexString.ToUpperInvariant();
            int len = hexString.Length;
            byte[] bytes = new byte[len / 2];
            for (int i = 0; i < len; i += 2)
            {
                // ASCII arithmetic: characters above '@' are letters, so 'A' (65) minus 55 is 10,
                // and digits minus 48 give 0 to 9; for "1F" the result is (1<<4)+15 = 31.
                int top = (hexString[i] > '@' ? hexString[i] - 55 : hexString[i] - 48) << 4;
                int bottom = hexString[i + 1] > '@' ? hexString[i + 1] - 55 : hexString[i + 1] - 48;
                bytes[i / 2] = Convert.ToByte(top + bottom);
            }
            return bytes;
        }
    }
}
