// Stand-in for part of DynamicDataDisplay, which no registry here serves.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Microsoft.Research.DynamicDataDisplay.Common
{
    /// <summary>
    /// A fixed number of items: once full, adding one drops the oldest. Enumerates oldest first
    /// and tells its listeners of each change.
    /// </summary>
    public class RingArray<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        private readonly Queue<T> items = new Queue<T>();
        private readonly int capacity;

        public RingArray(int capacity)
        {
            this.capacity = capacity;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public void Add(T item)
        {
            if (items.Count == capacity)
                items.Dequeue();
            items.Enqueue(item);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
