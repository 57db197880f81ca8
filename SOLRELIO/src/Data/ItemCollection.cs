/*
 * Keyed collections of items and item results, both looked up by each entry's Name, plus a result
 * type that adds a value, a status code and diagnostic text to an item. KeyedCollection keeps an
 * internal name dictionary, so adding an entry whose name is already present throws
 * ArgumentException. Index order stays insertion order. ItemResult raises a change notification
 * only when Result is set.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace SOLRELIO.Data
{
    /// <summary>
    /// Represents a collection of Item 
    /// </summary>

    public class ItemCollection : KeyedCollection<string, Item>, IDisposable
    {
        /// <summary>
        /// Debug.Assert is compiled only into debug builds, so in release builds a null item goes
        /// straight on to the Name read below.
        /// </summary>
        protected override string GetKeyForItem(Item item)
        {
            if(item == null)
            {
                System.Diagnostics.Debug.Assert(false);
            }

            if (item.Name == null)
            {
                System.Diagnostics.Debug.Assert(false);
            }

            return item.Name;
        }

        public override string ToString()
        {
            return string.Join(", ", this);
        }

        public void AddItems(params string[] items)
        {
            foreach (var item in items)
            {
                this.Add(new Item(item));
            }
        }

        /// <summary>
        /// Scans in order and returns the position of the first item whose Name equals name by
        /// ordinal string comparison, or -1 when none matches; unlike the keyed indexer, it does
        /// not throw for a missing name.
        /// </summary>
        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Name == name) return i;
            }

            return -1;
        }

        new public Item[] ToArray()
        {
            return System.Linq.Enumerable.ToArray(this);
        }

        #region IDisposable Members

        /// <summary>
        /// ClearItems also empties the key dictionary. The collection stays usable afterwards, and
        /// the items it held are removed but not disposed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                this.ClearItems();
            }
        }


        #endregion
    }

    /// <summary>
    /// Represents Result of an item execution
    /// </summary>
    public class ItemResult : Item
    {
        private object _result = null;
        Common.StatusCode m_StatusCode;

        public object Result
        {
            get { return _result; }
            set { _result = value; OnPropertyChanged("Result"); }
        }

        private string m_DiagnosticInfo = null;

        public ItemResult()
            : base()
        { }

        public ItemResult(ItemIdentifier item)
            : base(item)
        {
        }

        public ItemResult(ItemIdentifier item, int statusCode)
            : base(item)
        {
            // The int is cast to the enum without a range check, so any number is stored,
            // including one that matches no named member.
            StatusCode = (SOLRELIO.Common.StatusCode)statusCode;
        }


        public ItemResult(Item item)
            : base(item)
        {
        }

        public ItemResult(Item item, int statusCode)
            : base(item)
        {
            StatusCode = (SOLRELIO.Common.StatusCode)statusCode;
        }

        public ItemResult(ItemResult item)
            : base(item)
        {
            // A null source skips this copy, leaving the status at its default value and the
            // diagnostic text null.
            if (item != null)
            {
                this.m_StatusCode = item.StatusCode;
                this.DiagnosticInfo = item.DiagnosticInfo;
            }
        }

        public string DiagnosticInfo
        {
            get { return m_DiagnosticInfo; }
            set { m_DiagnosticInfo = value; }
        }

        public Common.StatusCode StatusCode
        {
            get { return m_StatusCode; }
            set { m_StatusCode = value; }
        }
    }

    /// <summary>
    /// Represents a collection of ItemResult
    /// </summary>

    public class ItemResultCollection : KeyedCollection<string, ItemResult>
    {
        /// <summary>
        /// Unlike ItemCollection, this has no null check; the key is read directly from Name.
        /// </summary>
        protected override string GetKeyForItem(ItemResult item)
        {
            return item.Name;
        }

        /// <summary>
        /// Writes each name followed by a line break, so the text ends with a newline; an empty
        /// collection gives an empty string.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            foreach (var item in this)
            {
                builder.Append(item.Name);
                builder.AppendLine();
            }

            return builder.ToString();
        }

        /// <summary>
        /// The array built here is an ItemResult[] returned as Item[] through array covariance, so
        /// storing a plain Item into it throws ArrayTypeMismatchException.
        /// </summary>
        new public Item[] ToArray()
        {
            return System.Linq.Enumerable.ToArray(this);
        }
    }
}
