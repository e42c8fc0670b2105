/*
 * Extends string with a hash computed only from its characters, mixing even and odd positions into
 * two running values and combining them at the end.
 */
using System.Security.Cryptography;

namespace ClientLogic.ExtensionMethod
{
    public static class StringExtensionMethods
    {
        public static int GetStableHashCode(this string str)
        {
            unchecked
            {
                int hash1 = (5381 << 16) + 5381;
                int hash2 = hash1;

                for (int i = 0; i < str.Length; i += 2)
                {
                    // Each step multiplies the running value by 33 through shift-and-add and then
                    // XORs in one character; unchecked lets overflow wrap.
                    hash1 = ((hash1 << 5) + hash1) ^ str[i];
                    // With an odd length the last character has no odd partner, so the loop stops
                    // before reading past the end.
                    if (i == str.Length - 1)
                        break;
                    hash2 = ((hash2 << 5) + hash2) ^ str[i + 1];
                }

                return hash1 + (hash2 * 1566083941);
            }
        }
    }
}
