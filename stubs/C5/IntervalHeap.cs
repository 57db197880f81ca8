// Small stand-in for the outside C5 collection library, written from its callers in this
// project (SOLRELIO's DataSource and ChannelBase request queues). Only the priority-queue
// members those callers use are here: a min-first queue with handles for deleting an entry
// from the middle of the queue.
using System;
using System.Collections;
using System.Collections.Generic;

namespace C5
{
    /// <summary>
    /// Identifies one entry of a priority queue, so that entry can later be deleted.
    /// A handle is handed out by <see cref="IPriorityQueue{T}.Add(ref IPriorityQueueHandle{T}, T)"/>.
    /// </summary>
    /// <typeparam name="T">Type of the queued items.</typeparam>
    public interface IPriorityQueueHandle<T>
    {
    }

    /// <summary>
    /// A queue whose smallest item (by the queue's comparer) comes out first.
    /// Enumeration visits every queued item in no particular order.
    /// </summary>
    /// <typeparam name="T">Type of the queued items.</typeparam>
    public interface IPriorityQueue<T> : IEnumerable<T>
    {
        /// <summary>Number of items in the queue.</summary>
        int Count { get; }

        /// <summary>Adds an item without a handle.</summary>
        /// <param name="item">The item to add.</param>
        /// <returns>True when the item was added.</returns>
        bool Add(T item);

        /// <summary>
        /// Adds an item and hands back a handle for it. <paramref name="handle"/> must be null
        /// on entry (a new handle is made) or a handle of this queue that is not in use.
        /// </summary>
        /// <param name="handle">Receives the handle of the new entry.</param>
        /// <param name="item">The item to add.</param>
        /// <returns>True when the item was added.</returns>
        bool Add(ref IPriorityQueueHandle<T> handle, T item);

        /// <summary>Removes and returns the smallest item.</summary>
        /// <exception cref="InvalidOperationException">The queue is empty.</exception>
        T DeleteMin();

        /// <summary>Removes and returns the entry that <paramref name="handle"/> stands for.</summary>
        /// <param name="handle">A handle of an entry that is still in this queue.</param>
        /// <exception cref="ArgumentException">The handle is null, of another queue, or its entry was already removed.</exception>
        T Delete(IPriorityQueueHandle<T> handle);
    }

    /// <summary>
    /// Priority queue kept as a binary min-heap, ordered by the default comparer of
    /// <typeparamref name="T"/>. Items of equal priority come out in the order they were added.
    /// Not thread safe: callers lock around it.
    /// </summary>
    /// <typeparam name="T">Type of the queued items.</typeparam>
    public class IntervalHeap<T> : IPriorityQueue<T>
    {
        private sealed class Handle : IPriorityQueueHandle<T>
        {
            internal IntervalHeap<T> Owner;
            internal int Index = -1;
        }

        private struct Entry
        {
            internal T Item;
            internal long Sequence;
            internal Handle Handle;
        }

        private readonly IComparer<T> _Comparer = Comparer<T>.Default;
        private Entry[] _Entries = new Entry[16];
        private int _Count;
        private long _NextSequence;

        /// <inheritdoc />
        public int Count
        {
            get { return _Count; }
        }

        /// <inheritdoc />
        public bool Add(T item)
        {
            Insert(item, null);
            return true;
        }

        /// <inheritdoc />
        public bool Add(ref IPriorityQueueHandle<T> handle, T item)
        {
            Handle h;
            if (handle == null)
            {
                h = new Handle();
            }
            else
            {
                h = handle as Handle;
                if (h == null || (h.Owner != null && h.Owner != this) || h.Index >= 0)
                    throw new ArgumentException("The handle is in use or belongs to another queue.", "handle");
            }
            h.Owner = this;
            Insert(item, h);
            handle = h;
            return true;
        }

        /// <inheritdoc />
        public T DeleteMin()
        {
            if (_Count == 0)
                throw new InvalidOperationException("The priority queue is empty.");
            return RemoveAt(0);
        }

        /// <inheritdoc />
        public T Delete(IPriorityQueueHandle<T> handle)
        {
            Handle h = handle as Handle;
            if (h == null || h.Owner != this || h.Index < 0 || h.Index >= _Count || _Entries[h.Index].Handle != h)
                throw new ArgumentException("The handle does not stand for an entry of this queue.", "handle");
            return RemoveAt(h.Index);
        }

        /// <summary>Enumerates the queued items in heap order (not sorted).</summary>
        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < _Count; i++)
                yield return _Entries[i].Item;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Insert(T item, Handle handle)
        {
            if (_Count == _Entries.Length)
                Array.Resize(ref _Entries, _Entries.Length * 2);
            _Entries[_Count] = new Entry { Item = item, Sequence = _NextSequence++, Handle = handle };
            _Count++;
            SiftUp(_Count - 1);
        }

        private T RemoveAt(int index)
        {
            Entry removed = _Entries[index];
            if (removed.Handle != null)
                removed.Handle.Index = -1;

            _Count--;
            if (index != _Count)
            {
                Place(index, _Entries[_Count]);
                _Entries[_Count] = default(Entry);
                // The moved entry may belong higher or lower than the hole it fills.
                if (!SiftUp(index))
                    SiftDown(index);
            }
            else
            {
                _Entries[_Count] = default(Entry);
            }
            return removed.Item;
        }

        private bool Less(Entry a, Entry b)
        {
            int c = _Comparer.Compare(a.Item, b.Item);
            return c < 0 || (c == 0 && a.Sequence < b.Sequence);
        }

        private void Place(int index, Entry entry)
        {
            _Entries[index] = entry;
            if (entry.Handle != null)
                entry.Handle.Index = index;
        }

        private bool SiftUp(int index)
        {
            Entry entry = _Entries[index];
            int start = index;
            while (index > 0)
            {
                int parent = (index - 1) / 2;
                if (!Less(entry, _Entries[parent]))
                    break;
                Place(index, _Entries[parent]);
                index = parent;
            }
            Place(index, entry);
            return index != start;
        }

        private void SiftDown(int index)
        {
            Entry entry = _Entries[index];
            while (true)
            {
                int child = 2 * index + 1;
                if (child >= _Count)
                    break;
                if (child + 1 < _Count && Less(_Entries[child + 1], _Entries[child]))
                    child++;
                if (!Less(_Entries[child], entry))
                    break;
                Place(index, _Entries[child]);
                index = child;
            }
            Place(index, entry);
        }
    }
}
