/*
 * Buffers that pair a request with its response for data access. Each IOBuffer holds a numeric ID,
 * an address, and a Request and a Response; each of those two holds an untyped data object, a
 * timestamp and a validity flag. IOBufferCollection keys buffers by ID and gives a buffer its ID
 * when first asked for its key, so IDs come from the collection rather than from the caller.
 */
using System;



using SOLRELIO.Data;

namespace SOLRELIO.DataAccess

{
    /// <summary>

    /// The Buffer represents the data request and response.

    /// Basically it's the same as data buffering

    /// </summary>

    public class IOBuffer

    {

        /// <summary>
        /// Zero means no key has been assigned yet; IOBufferCollection replaces it with the next
        /// number on insertion.
        /// </summary>
        private long _ID = 0;

        private int _Address = 0;

        private Request _RequestData;

        private Response _ResponseData;

        #region Accessors

        /// <summary>

        /// Identifier used by the collection

        /// </summary>

        public long ID

        {

            get

            {

                return _ID;

            }

            set

            {

                _ID = value;

            }

        }

        public int Address

        {

            get

            {

                return _Address;

            }

            set

            {

                _Address = value;

            }

        }

        public Request RequestData

        {

            get

            {

                return _RequestData;

            }

            set

            {

                _RequestData = value;

            }

        }

        public Response ResponseData

        {

            get

            {

                return _ResponseData;

            }

            set

            {

                _ResponseData = value;

            }

        }

        #endregion

        /// <summary>
        /// Both halves are created at once, so RequestData and ResponseData are not null unless a
        /// caller sets them to null.
        /// </summary>
        public IOBuffer()

        {

            _RequestData = new Request();

            _ResponseData = new Response();

        }

    }

    /// <summary>
    /// Request half of a buffer; Data is untyped, so the reader must know what was stored.
    /// </summary>
    public class Request

    {

        private object _Data;

        /// <summary>
        /// DateTime.MinValue marks a request that has not yet been stamped.
        /// </summary>
        private DateTime _TimeStamp = DateTime.MinValue;

        /// <summary>
        /// A new request counts as valid until something clears the flag.
        /// </summary>
        private bool _IsValid = true;

        #region Accessors

        public object Data

        {

            get

            {

                return _Data;

            }

            set

            {

                _Data = value;

            }

        }

        public DateTime TimeStamp

        {

            get

            {

                return _TimeStamp;

            }

            set

            {

                _TimeStamp = value;

            }

        }

        public bool IsValid

        {

            get

            {

                return _IsValid;

            }

            set

            {

                _IsValid = value;

            }

        }

        #endregion

    }

    /// <summary>
    /// Response half of a buffer, with the same defaults as Request: no data, MinValue timestamp,
    /// valid.
    /// </summary>
    public class Response

    {

        private object _Data;

        private DateTime _TimeStamp = DateTime.MinValue;

        private bool _IsValid = true;

        #region Accessor

        public object Data

        {

            get

            {

                return _Data;

            }

            set

            {

                _Data = value;

            }

        }

        public DateTime TimeStamp

        {

            get

            {

                return _TimeStamp;

            }

            set

            {

                _TimeStamp = value;

            }

        }

        public bool IsValid

        {

            get

            {

                return _IsValid;

            }

            set

            {

                _IsValid = value;

            }

        }

        #endregion

    }

    /// <summary>
    /// Once a buffer has an ID, later key lookups return that same number.
    /// </summary>
    public class IOBufferCollection : System.Collections.ObjectModel.KeyedCollection<long, IOBuffer>

    {
        /// <summary>
        /// Last ID handed out by this collection, so the first buffer without an ID gets 1. A
        /// buffer added with a nonzero ID keeps it and does not move this counter.
        /// </summary>
        private long _LastID = 0;

        /// <summary>

        /// This method is required by KeyedCollection.

        /// </summary>

        protected override long GetKeyForItem(IOBuffer item)

        {

            // A new item gets the next ID (1, 2, 3, ...) and keeps it, so an item's key stays the
            // same when older items are removed.
            return item.ID != 0 ? item.ID : (item.ID = ++_LastID);

        }

    }

}
