using System.Collections.Generic;

namespace CyvaTro.Efts.Extension
{
    public static class DictionaryExtension
    {
        /// <summary>
        ///  Convenience method for dealing with situations
        /// when the entry may not exist rather than throwing
        /// an exception. The default(T) for value is returned
        /// if key does not exist.
        /// </summary>
        /// <typeparam name="Key"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dictionary"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static TValue GetValueOrDefault<Key, TValue>(
            this IDictionary<Key, TValue> dictionary,
            Key key)
        {
            // A null key returns default here instead of TryGetValue throwing
            // ArgumentNullException.
            if (key == null)
                return default(TValue);

            // shorthand for creating default value
            TValue value;
            // On a miss TryGetValue sets value to default, so its result is not needed.
            dictionary.TryGetValue(key, out value);
            return value ?? default(TValue);
        }
    }
}
