/*
 * Returns every declared value of enum type T, typed as T, by casting the result of
 * Enum.GetValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleRel.Server
{
    public static class EnumUtil
    {
        public static IEnumerable<T> GetValues<T>() 
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
