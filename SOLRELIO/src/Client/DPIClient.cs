using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using SOLRELIO.Common;
using SOLRELIO.Data;


namespace SOLRELIO.Client
{
    /// <summary>
    /// 	Event Arguments for Transfer Items
    /// </summary>
    public class TransferEventArgs : EventArgs
    {
        #region Properties

        public string ItemName { get; set; }
        public StatusCode StatusCode { get; set; }
        /// <summary>
        /// Remaining and elapsed times are carried as DateTime values, not TimeSpan.
        /// </summary>
        public DateTime RemainingTime { get; set; }
        public DateTime ElapsedTime { get; set; }
        public int PrecentCompleted { get; set; }
        /// <summary>
        /// Not set by the constructor, so it stays null unless assigned afterwards.
        /// </summary>
        public string ItemLabel { get; set; }

        #endregion

        /// <summary>
        /// The percentage is stored as given, with no check that it lies between 0 and 100.
        /// </summary>
        public TransferEventArgs(string itemName, StatusCode statusCode, DateTime remainingTme, DateTime elapsedTime, int precentCompleted)
        {
            ItemName = itemName;
            StatusCode = statusCode;
            RemainingTime = remainingTme;
            ElapsedTime = elapsedTime;
            PrecentCompleted = precentCompleted;
        }
    }

    /// <summary>
    /// Object For Indexed Items.
    /// </summary>
    public class IndexedItem
    {
        /// <summary>
        /// Read-only after construction; only the constructor sets the name and index.
        /// </summary>
        private string _itemName;
        private int _index;

        public string ItemName
        {
            get { return _itemName; }
        }

        public int Index
        {
            get { return _index; }
        }

        public IndexedItem(string itemName, int index)
        {
            _itemName = itemName;
            _index = index;
        }
    }

    public class IndexItemCollection : List<IndexedItem>
    {
    }

    public class UploadDownloadItem
    {
        private string _itemName;
        private object _value;
        private bool _isIndexed = false;
        /// <summary>
        /// Starts unindexed; IsIndexed and IndexType are separate and are not kept in step with
        /// each other.
        /// </summary>
        private IndexType _indexType = IndexType.None;
        /// <summary>
        /// Every constructor creates an empty list, but the setter accepts null.
        /// </summary>
        private IndexItemCollection _indexItemList;
        private string _indexItemName;


        /// <summary>
        /// Null when the item was built with the default constructor.
        /// </summary>
        public string ItemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                _itemName = value;
            }
        }

        /// <summary>
        /// Typed as object, so the value's type is whatever the caller supplies.
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public Boolean IsIndexed
        {
            get
            {
                return _isIndexed;
            }
            set
            {
                _isIndexed = value;
            }
        }
        public IndexType IndexType
        {
            get
            {
                return _indexType;
            }
            set
            {
                _indexType = value;
            }
        }
        public IndexItemCollection IndexItemList
        {
            get
            {
                return _indexItemList;
            }
            set
            {
                _indexItemList = value;
            }
        }
        public string IndexItemName
        {
            get
            {
                return _indexItemName;
            }
            set
            {
                _indexItemName = value;
            }
        }


        #region Constructors
        /// <summary>
        /// 	Default Constructor
        /// </summary>
        public UploadDownloadItem()
        {
            _indexItemList = new IndexItemCollection();
        }
        /// <summary>
        /// 	constructor
        /// </summary>
        /// <param name="itemName">Item Name</param>
        public UploadDownloadItem(string itemName)
        {
            _itemName = itemName;
            _indexItemList = new IndexItemCollection();
        }
        /// <summary>
        /// 	constructor
        /// </summary>
        /// <param name="itemName">Item Name</param>
        /// <param name="value">Item Value</param>
        public UploadDownloadItem(string itemName, object value)
        {
            _itemName = itemName;
            _value = value;
            _indexItemList = new IndexItemCollection();
        }
        #endregion
    }

    /// <summary>
    /// Every constructor except the last sets Good, so a result counts as good unless a status is
    /// given.
    /// </summary>
    public class UploadDownloadResultItem : UploadDownloadItem
    {
        #region Properties
        /// <summary>
        /// Spelled Statuscode; the code is a StatusCode.
        /// </summary>
        public StatusCode Statuscode { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// 	Default Constructor
        /// </summary>
        public UploadDownloadResultItem()
            : base()
        {
            this.Statuscode = StatusCode.Good;
        }

        /// <summary>
        /// 	constructor
        /// </summary>
        /// <param name="itemName">Item Name</param>
        public UploadDownloadResultItem(string itemName)
            : base(itemName)
        {
            this.Statuscode = StatusCode.Good;
        }

        /// <summary>
        /// 	constructor
        /// </summary>
        /// <param name="itemName">Item Name</param>
        /// <param name="value">Item value</param>
        public UploadDownloadResultItem(string itemName, object value)
            : base(itemName, value)
        {
            this.Statuscode = StatusCode.Good;
        }
        /// <summary>
        /// 	constructor
        /// </summary>
        /// <param name="itemName">Item Name</param>
        /// <param name="value">Item value</param>
        /// <param name="statusCode">Status Code</param>
        public UploadDownloadResultItem(string itemName, object value, StatusCode statusCode)
            : base(itemName, value)
        {
            this.Statuscode = statusCode;
        }
        #endregion
    }

    /// <summary>
    /// Upload Download item collection
    /// </summary>
    public class UploadDownloadItemCollection : List<UploadDownloadItem>
    {
    }

    /// <summary>
    /// Adds nothing to List&lt;UploadDownloadResultItem&gt;.
    /// </summary>
    public class UploadDownloadResultItemCollection : List<UploadDownloadResultItem>
    {
        #region Methods
        #endregion
    }

    /// <summary>
    /// Item can only be set from this class or a subclass; after construction it is read-only to
    /// other code.
    /// </summary>
    public class DataItemEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// 	Gets the Data Item for this event
        /// </summary>
        public DataItem Item { get; protected set; }
        #endregion

        #region Constructors
        /// <summary>
        /// 	Overloded Constructor
        /// </summary>
        /// <param name="dataItem">DataItem that triggered the event</param>
        public DataItemEventArgs(DataItem dataItem)
        {
            // dataItem may be null; no check is made here.
            this.Item = dataItem;
            return;
        }

        #endregion

        #region Delegates

        /// <summary>
        /// 	Event handler for the event that occurs when a data item's value changes
        /// </summary>
        /// <param name="sender">The object (DataItem) for the event</param>
        /// <param name="eventArgs">DataItemEventArgs</param>
        public delegate void DataItemValueChangedEventDelegate(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// 	Event handler for the event that occurs when a data item is added to a collection of data items
        /// </summary>
        /// <param name="sender">The object (NodeItemCollection) for the event</param>
        /// <param name="eventArgs">DataItemEventArgs</param>
        public delegate void DataItemAddedEventDelegate(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// 	Event handler for the event that occurs when a data item is removed from a collection of data items
        /// </summary>
        /// <param name="sender">The object (NodeItemCollection) for the event</param>
        /// <param name="eventArgs">DataItemEventArgs</param>
        public delegate void DataItemRemovedEventDelegate(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// 	Event handler for the event that occurs when a data item is done being read
        /// </summary>
        /// <param name="sender">The object (NodeItemCollection) for the event</param>
        /// <param name="eventArgs">DataItemEventArgs</param>
        public delegate void DataItemReadEventDelegate(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// 	Event handler for the event that occurs when a data item is visible to the user
        /// </summary>
        /// <param name="sender">The object (NodeItemCollection) for the event</param>
        /// <param name="eventArgs">DataItemEventArgs</param>
        public delegate void DataItemVisibleEventDelegate(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// 	Event handler for the event that occurs when a data item has been hidden from the user
        /// </summary>
        /// <param name="sender">The object (NodeItemCollection) for the event</param>
        /// <param name="eventArgs">DataItemEventArgs</param>
        public delegate void DataItemHiddenEventDelegate(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// 	Event handler for the event that occurs when a data item is enabled for the current user
        /// </summary>
        /// <param name="sender">The object (NodeItemCollection) for the event</param>
        /// <param name="eventArgs">DataItemEventArgs</param>
        public delegate void DataItemEnabledEventDelegate(object sender, DataItemEventArgs eventArgs);

        /// <summary>
        /// 	Event handler for the event that occurs when a data item is disabled for the current user
        /// </summary>
        /// <param name="sender">The object (NodeItemCollection) for the event</param>
        /// <param name="eventArgs">DataItemEventArgs</param>
        public delegate void DataItemDisabledEventDelegate(object sender, DataItemEventArgs eventArgs);
        #endregion
    }
}
