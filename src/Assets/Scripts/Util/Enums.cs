/*
 * Generic enum helpers: listing every value of an enum type, and parsing a name after upper-casing
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Util
{
    public static class Enums
    {
        public static IEnumerable<T> GetEnumValues<T>()
        {
            CheckEnum<T>();
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        public static T ParseEnum<T>(string str)
        {
            CheckEnum<T>();
            // The input is upper-cased first, so "red" finds RED, but a member whose name is not
            // all upper case can never match.
            return (T)Enum.Parse(typeof(T), str.ToUpper());
        }

        public static bool IsEnum<T>()
        {
            return typeof(T).IsEnum;
        }

        private static void CheckEnum<T>() { }
    }
}
