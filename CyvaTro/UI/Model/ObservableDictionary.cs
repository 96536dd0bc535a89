/*
 * Wraps a private Dictionary: reads pass straight through, and each successful write raises change
 * events so WPF bindings refresh. Every change is reported as a collection Reset plus Count and
 * indexer property changes, never as an item-level add or remove.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CyvaTro.UI.Model
{
    /// <summary>
    /// A dictionary that tells bound views when its entries change.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly Dictionary<TKey, TValue> _items;

        public ObservableDictionary()
        {
            _items = new Dictionary<TKey, TValue>();
        }

        /// <summary>
        /// Copies the entries, so later changes to the source dictionary are not seen here.
        /// </summary>
        public ObservableDictionary(IDictionary<TKey, TValue> items)
        {
            _items = new Dictionary<TKey, TValue>(items);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public TValue this[TKey key]
        {
            get => _items[key];
            set
            {
                // Adding or replacing through the indexer raises events even when the stored value
                // is unchanged.
                _items[key] = value;
                OnChanged();
            }
        }

        public ICollection<TKey> Keys => _items.Keys;

        public ICollection<TValue> Values => _items.Values;

        public int Count => _items.Count;

        public bool IsReadOnly => false;

        public void Add(TKey key, TValue value)
        {
            // A duplicate key throws ArgumentException from the inner dictionary before any event
            // is raised.
            _items.Add(key, value);
            OnChanged();
        }

        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

        public void Clear()
        {
            _items.Clear();
            // Raises events even when the dictionary was already empty.
            OnChanged();
        }

        /// <summary>
        /// Matches the key and also the value, using the value type's default equality comparer.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).Contains(item);

        public bool ContainsKey(TKey key) => _items.ContainsKey(key);

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).CopyTo(array, arrayIndex);

        public bool Remove(TKey key)
        {
            var removed = _items.Remove(key);
            // A missing key returns false and raises nothing.
            if (removed)
            {
                OnChanged();
            }
            return removed;
        }

        /// <summary>
        /// Removes only when the key maps to an equal value: {a: 1} with (a, 2) keeps the entry and
        /// returns false.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

        public bool TryGetValue(TKey key, out TValue value) => _items.TryGetValue(key, out value);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        private void OnChanged()
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            // "Item[]" is the property name WPF watches to refresh indexer bindings such as [key].
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
