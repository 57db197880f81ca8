using System;
using System.Text;
using SOLRELIO.Core;

namespace SOLRELIO.Data
{
    public class ItemIdentifier : DPIBase, ICloneable
    {
        #region Private Members
        private string m_ItemName = null;
        private string m_ItemPath = null;
        private object m_ClientHandle = null;
        private object m_ServerHandle = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ItemIdentifier()
            : base()
        {
        }

        /// <summary>
        /// Creates an Item with the specified name.
        /// </summary>
        /// <param name="itemName">The name of the item.</param>
        public ItemIdentifier(string itemName)
        {
            // A name-only identifier has a null path, which Key writes as "null".
            ItemPath = null;
            Name = itemName;
        }

        /// <summary>
        /// Creates an Item from an item path and item name.
        /// </summary>
        /// <param name="itemPath">The path to the item.</param>
        /// <param name="itemName">The name of the item.</param>
        public ItemIdentifier(string itemPath, string itemName)
        {
            ItemPath = itemPath;
            Name = itemName;
        }

        /// <summary>
        /// Creates an item identifier from another identifier.
        /// This is a copy constructor.
        /// </summary>
        /// <param name="itemID">The item identifier to copy from.</param>
        public ItemIdentifier(ItemIdentifier itemID)
            : base()
        {
            // A null source leaves every field null instead of throwing.
            if (itemID != null)
            {
                ItemPath = itemID.ItemPath;
                Name = itemID.Name;
                ClientHandle = itemID.ClientHandle;
                ServerHandle = itemID.ServerHandle;
            }
        }

        #endregion

        #region Public Methods

        #region API Properties

        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        public string Name
        {
            get { return m_ItemName; }
            set { m_ItemName = value; }
        }

        /// <summary>
        /// Gets or sets the path to the item.
        /// </summary>
        public string ItemPath
        {
            get { return m_ItemPath; }
            set { m_ItemPath = value; }
        }

        /// <summary>
        /// Gets or sets the client handle (unique).
        /// </summary>
        public object ClientHandle
        {
            get { return m_ClientHandle; }
            set { m_ClientHandle = value; }
        }

        /// <summary>
        /// Gets or sets the server handle.
        /// </summary>
        public object ServerHandle
        {
            get { return m_ServerHandle; }
            set { m_ServerHandle = value; }
        }


        /// <summary>
        /// Returns a key that can be used by collections that want to use the
        /// item identifier as a key.
        /// </summary>
        public string Key
        {
            // Name and path are joined by CRLF and nulls become the text "null", so ("A", null)
            // gives "A\r\nnull"; a real name of "null" gives the same key as a missing one.
            get
            {
                return new StringBuilder(64)
                    .Append(Name == null ? "null" : Name).Append("\r\n")
                    .Append(ItemPath == null ? "null" : ItemPath).ToString();
            }
        }
        #endregion

        #region ICloneable Members
        public virtual object Clone()
        {
            // The copy is shallow, so the client and server handles are shared with the original.
            return this.MemberwiseClone();
        }
        #endregion

        #endregion
    }
}
