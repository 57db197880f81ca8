using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRELIO.Core
{
    /// <summary>
    /// Holds settings shared across the application
    /// </summary>
    public class GlobalSetting
    {
        /// <summary>
        /// Shared process-wide store with no locking; concurrent writers on different threads are
        /// not coordinated.
        /// </summary>
        private static Dictionary<string, object> Settings;

        static GlobalSetting()
        {
            Settings = new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets the setting stored under the key, or null when there is none
        /// </summary>
        /// <param name="key">Key of the setting</param>
        public static object GetSetting(string key)
        {
            object value = null;
            // TryGetValue leaves value null when the key is absent, so a missing key and a stored
            // null look the same to callers.
            Settings.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Adds or replaces the setting stored under the key
        /// </summary>
        /// <param name="key">Key of the setting</param>
        /// <param name="value">Value of the setting</param>
        public static void SetSetting(string key, object value)
        {
            // Add and indexer are split so a new key is inserted and an existing one overwritten;
            // a null key throws.
            if (!Settings.Keys.Contains(key))
            {
                Settings.Add(key, value);
            }
            else
            {
                Settings[key] = value;
            }
        }
    }
}
