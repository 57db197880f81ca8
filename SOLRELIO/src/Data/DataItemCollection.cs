using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using SOLRELIO.Common;
using SOLRELIO.Core;

namespace SOLRELIO.Data
{
    /// <summary>
    /// This represents a collection of data item objects.
    /// </summary>
    public class DataItemCollection : KeyedCollection<string, IDataItem>, IDisposable
    {
        #region Protected methods
        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>The key for the specified element.</returns>
        protected override string GetKeyForItem(IDataItem item)
        {
            // Items are keyed by Name. Adding two items with the same name throws, and an item's
            // name must not change while it is in the collection.
            return item.Name;
        }
        #endregion Protected methods

        #region IDisposable Members

        /// <summary>
        /// Disposes the contained data items and clears the collection.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only DataItem instances are disposed. Other IDataItem implementations are only removed
        /// from the collection.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                IEnumerator<IDataItem> iter = this.GetEnumerator();
                while (iter.MoveNext())
                {
                    DataItem nativeItem = iter.Current as DataItem;
                    if (null != nativeItem)
                    {
                        nativeItem.Dispose();
                        nativeItem = null;
                    }
                }
                this.Items.Clear();
            }
        }

        #endregion
    }
}
