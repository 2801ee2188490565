/*
 * Read-only wrapper whose contents are built on first access: the constructor only stores the
 * setup callback and capacity, and the first indexer, TryGetValue or ContainsKey call creates the
 * dictionary and hands it to the callback; later calls reuse it.
 */
using System;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// A dictionary that is filled by its setup method the first time it is read.
    /// </summary>
    public class DeferredDictionary<TKey, TValue>
    {
        private readonly Action<IDictionary<TKey, TValue>> _setup;
        private readonly int _capacity;
        private Dictionary<TKey, TValue> _dictionary;

        public DeferredDictionary(Action<IDictionary<TKey, TValue>> setup, int capacity)
        {
            _setup = setup;
            _capacity = capacity;
        }

        private Dictionary<TKey, TValue> Dictionary
        {
            get
            {
                if (_dictionary == null)
                {
                    // Assigned before setup runs, so a setup that throws leaves a partly filled
                    // dictionary that is never set up again.
                    _dictionary = new Dictionary<TKey, TValue>(_capacity);
                    _setup(_dictionary);
                }
                return _dictionary;
            }
        }

        public TValue this[TKey key] => Dictionary[key];

        public bool TryGetValue(TKey key, out TValue value)
        {
            return Dictionary.TryGetValue(key, out value);
        }

        public bool ContainsKey(TKey key)
        {
            return Dictionary.ContainsKey(key);
        }
    }
}
