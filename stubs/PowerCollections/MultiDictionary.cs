// Small stand-in for the outside Wintellect PowerCollections library, written from its callers
// in this project (SOLRELIO's ClientFDADevice, which maps feature names to controls). Only the
// MultiDictionary members those callers use are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// A dictionary in which each key holds a collection of values. A key exists while it holds
    /// at least one value. Not thread safe.
    /// </summary>
    /// <typeparam name="TKey">Type of the keys.</typeparam>
    /// <typeparam name="TValue">Type of the values.</typeparam>
    public class MultiDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, ICollection<TValue>>>
    {
        private readonly bool _AllowDuplicateValues;
        private readonly Dictionary<TKey, List<TValue>> _Map = new Dictionary<TKey, List<TValue>>();
        private readonly EqualityComparer<TValue> _ValueComparer = EqualityComparer<TValue>.Default;

        /// <summary>Creates an empty multi-dictionary.</summary>
        /// <param name="allowDuplicateValues">
        /// When false, adding a value a key already holds leaves the key unchanged.
        /// </param>
        public MultiDictionary(bool allowDuplicateValues)
        {
            _AllowDuplicateValues = allowDuplicateValues;
        }

        /// <summary>
        /// Read-only copy of the values of <paramref name="key"/>; empty when the key is missing.
        /// </summary>
        /// <param name="key">The key to look up.</param>
        public ICollection<TValue> this[TKey key]
        {
            get
            {
                List<TValue> values;
                if (_Map.TryGetValue(key, out values))
                    return new ReadOnlyCollection<TValue>(values.ToArray());
                return new ReadOnlyCollection<TValue>(new TValue[0]);
            }
        }

        /// <summary>
        /// Read-only copy of all values of all keys (a value held by two keys appears twice).
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                List<TValue> all = new List<TValue>();
                foreach (List<TValue> values in _Map.Values)
                    all.AddRange(values);
                return new ReadOnlyCollection<TValue>(all);
            }
        }

        /// <summary>Adds <paramref name="value"/> to the values of <paramref name="key"/>.</summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value to add.</param>
        public void Add(TKey key, TValue value)
        {
            List<TValue> values;
            if (!_Map.TryGetValue(key, out values))
            {
                values = new List<TValue>();
                _Map.Add(key, values);
            }
            if (!_AllowDuplicateValues && values.Contains(value))
                return;
            values.Add(value);
        }

        /// <summary>Tells whether <paramref name="key"/> holds <paramref name="value"/>.</summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value to look for.</param>
        public bool Contains(TKey key, TValue value)
        {
            List<TValue> values;
            return _Map.TryGetValue(key, out values) && values.Contains(value);
        }

        /// <summary>Tells whether <paramref name="key"/> holds at least one value.</summary>
        /// <param name="key">The key.</param>
        public bool ContainsKey(TKey key)
        {
            return _Map.ContainsKey(key);
        }

        /// <summary>
        /// Removes one occurrence of <paramref name="value"/> from <paramref name="key"/>; the key
        /// goes when its last value goes.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value to remove.</param>
        /// <returns>True when the value was found and removed.</returns>
        public bool Remove(TKey key, TValue value)
        {
            List<TValue> values;
            if (!_Map.TryGetValue(key, out values))
                return false;
            int index = values.FindIndex(v => _ValueComparer.Equals(v, value));
            if (index < 0)
                return false;
            values.RemoveAt(index);
            if (values.Count == 0)
                _Map.Remove(key);
            return true;
        }

        /// <summary>Removes all keys and values.</summary>
        public void Clear()
        {
            _Map.Clear();
        }

        /// <summary>Enumerates each key with a read-only copy of its values.</summary>
        public IEnumerator<KeyValuePair<TKey, ICollection<TValue>>> GetEnumerator()
        {
            foreach (KeyValuePair<TKey, List<TValue>> pair in _Map)
                yield return new KeyValuePair<TKey, ICollection<TValue>>(
                    pair.Key, new ReadOnlyCollection<TValue>(pair.Value.ToArray()));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
