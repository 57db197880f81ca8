/*
 * Name-keyed collections of item values, with and without a per-item result, used to pass read and
 * write data around. Both take the key from each item's Name, so the base collection rejects a
 * second item with the same name and supports lookup by name. Both print one "name = value" line
 * per item, and Dispose clears the items.
 */
using System;


using System.Text;

namespace SOLRELIO.Data

{
    public class ItemValueResultCollection : System.Collections.ObjectModel.KeyedCollection<string, ItemValueResult>, IDisposable

    {

        /// <summary>
        /// Items are looked up by Name, so two results for the same item cannot both be stored.
        /// </summary>
        protected override string GetKeyForItem(ItemValueResult item)

        {

            return item.Name;

        }

        /// <summary>
        /// True only when the name is present, its entry is non-null and its Value is non-null.
        /// Contains is checked first so that a missing name gives false instead of an indexer
        /// exception.
        /// </summary>
        public bool HasValidValue(string name)

        {

            if (Contains(name) && 

                this[name] != null && 

                this[name].Value != null)

            {

                return true;

            }

            return false;

        }

        /// <summary>
        /// Builds one line per item, e.g. "Speed = 12", and writes " Null " in place of a null
        /// value.
        /// </summary>
        public override string ToString()

        {

            StringBuilder sb = new StringBuilder();

            foreach (ItemValueResult item in this)

            {

                sb.Append(item.Name);

                sb.Append(" = ");

                if (item.Value == null)

                    sb.Append(" Null ");

                else

                    sb.Append(item.Value.ToString());

                sb.AppendLine();

            }

            return sb.ToString();

        }

        /// <summary>
        /// Copies the items into a new array of exactly Count elements, in the collection's order.
        /// </summary>
        public ItemValueResult[] ToArray()

        {

            ItemValueResult[] items = new ItemValueResult[Count];

            CopyTo(items, 0);

            return items;

        }

        #region IDisposable Members

        public void Dispose()

        {

            Dispose(true);

            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// Clearing the items is all that disposal does; the items themselves are not disposed.
        /// </summary>
        protected void Dispose(bool disposing)

        {

            if (disposing)

            {

                this.ClearItems();

            }

        }

        #endregion

    }

    /// <summary>
    /// Same as the result collection but holds plain values, such as the items to write in a
    /// WriteRequest.
    /// </summary>
    public class ItemValueCollection : System.Collections.ObjectModel.KeyedCollection<string, ItemValue>, IDisposable

    {

        protected override string GetKeyForItem(ItemValue item)

        {

            return item.Name;

        }

        public override string ToString()

        {

            StringBuilder sb = new StringBuilder();

            foreach (ItemValue item in this)

            {

                sb.Append(item.Name);

                sb.Append(" = ");

                if (item.Value == null)

                    sb.Append(" Null ");

                else

                    sb.Append(item.Value.ToString());

                sb.AppendLine();

            }

            return sb.ToString();

        }

        #region IDisposable Members

        public void Dispose()

        {

            Dispose(true);

            GC.SuppressFinalize(this);

        }

        protected void Dispose(bool disposing)

        {

            if (disposing)

            {

                this.ClearItems();

            }

        }

        #endregion

    }

}
