/*
 * Returns up to maxLength leading characters; shorter strings come back whole.
 */
using System;
using System.Linq;

namespace WinNotif.Helpers
{
    public static class Utility
    {
        public static string FirstNCharacters(this string str, int maxLength)
        {
            return str.Substring(0, Math.Min(str.Length,maxLength));
        }
    }
}
