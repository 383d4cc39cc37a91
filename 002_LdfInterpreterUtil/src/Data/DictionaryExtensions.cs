/*
 * Adds an entry only when its key is missing, so a duplicate key leaves the existing value
 * unchanged.
 */
using System.Collections.Generic;

namespace LdfInterpreterUtil.Data
{
    public static class DictionaryExtensions
    {
        public static void SafeAdd<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (dict.ContainsKey(key))
            {
                // A duplicate key is ignored instead of letting Add throw.
                return;
            }

            dict.Add(key, value);
        }
    }
}
