using System;

namespace SOLRELIO.Data
{
    /// <summary>
    /// A device item named in a read, write or subscription; the base of <see cref="ItemResult"/>
    /// and <see cref="ItemValue"/>.
    /// </summary>
    public class Item : ItemIdentifier
    {
        #region Constructors

        /// <summary>
        /// Creates an item with no name.
        /// </summary>
        public Item()
            : base()
        {
        }

        /// <summary>
        /// Creates an item with the specified name.
        /// </summary>
        /// <param name="itemName">The name of the item.</param>
        public Item(string itemName)
            : base(itemName)
        {
        }

        /// <summary>
        /// Creates an item from an item identifier or another item.
        /// </summary>
        /// <param name="itemID">The identifier to copy from.</param>
        public Item(ItemIdentifier itemID)
            : base(itemID)
        {
        }

        #endregion
    }
}
