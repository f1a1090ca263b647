/*
 * A bindable list of items under a key, as a grouped list shows them. The key is set once, in the
 * constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ObleNor.Models
{
    public class Grouping<K, T> : ObservableCollection<T>
    {
        public K Key { get; private set; }

        public Grouping(K key, IEnumerable<T> items) : base(items)
        {
            Key = key;
        }
    }
}
