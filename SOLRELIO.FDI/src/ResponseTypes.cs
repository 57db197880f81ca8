/*
 * Data carriers for the FDI code. WriteResponse and TransferResponse add the write results or the
 * raw reply string to Response, whose Exception FDIWriteHelper fills on failure. ClientSideItem
 * holds one item's name, path, value, status and data type. ClientGroup, ClientGroupCollection and
 * ClientChannelData bundle such items for a request, and SubscribeData carries one timestamped
 * batch of change notifications.
 */
using System;
using System.Collections.Generic;
using Fdi;
using Fdi.DeviceAccess;

namespace SOLRELIO.FDI
{    
    public class WriteResponse : Response
    {
        /// <summary>
        /// Stays null unless EndWrite returned; on failure Exception holds the error instead.
        /// </summary>
        public FdiList<WriteResult> WriteResults { get; set; }
    }

    public class TransferResponse : Response
    {
        /// <summary>
        /// Set only when EndTransfer returns; a later failure while leaving direct access or the
        /// lock can still add an Exception alongside it.
        /// </summary>
        public string TransferData { get; set; }
    }

    public class ClientSideItem
    {
        #region Variable Declarations
        private string _Name = null;
        private string _ItemPath = null;
        private StatusCode _StatusCode = default(StatusCode);
        private object _Value = null;
        #endregion



        #region Properties


        public ClientSideItem()
        { }

        public ClientSideItem(string name)
        {
            Name = name;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string ItemPath
        {
            get { return _ItemPath; }
            set { _ItemPath = value; }
        }

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public StatusCode StatusCode
        {
            get { return _StatusCode; }
            set { _StatusCode = value; }
        }
        private string _DataType;
        public string DataType { get { return _DataType; } set { _DataType = value; } }

        #endregion

        #region Constructors

        public ClientSideItem(string name, string itemPath)
        {
            Name = name;
            ItemPath = itemPath;
        }

        public ClientSideItem(string name, string itemPath, object value)
        {
            Name = name;
            ItemPath = itemPath;
            Value = value;
        }

        public ClientSideItem(string name, string itemPath, object value, string dataType)
        {
            Name = name;
            ItemPath = itemPath;
            Value = value;
            DataType = dataType;
        }

        /// <summary>
        /// Copies path, name, value and status but not DataType, which stays null; a null source
        /// leaves every field at its default.
        /// </summary>
        public ClientSideItem(ClientSideItem itemID)
        {
            if (itemID != null)
            {
                ItemPath = itemID.ItemPath;
                Name = itemID.Name;               
                Value = itemID.Value;
                StatusCode = itemID.StatusCode;
            }
        }

        #endregion

    }
    public class ClientGroup
    {
        /// <summary>
        /// Public field left null until a caller assigns a list.
        /// </summary>
        public List<ClientSideItem> ItemCollection;                
    }
    public class ClientGroupCollection : Dictionary<string, ClientGroup>
    {      
    }

    public class ClientChannelData
    {
        public ClientGroup ClientGroup;        
        public AccessType AccessType;
        /// <summary>
        /// Frame for a HART transfer, in the form FDIWriteHelper.StartTransfer turns into its XML
        /// request.
        /// </summary>
        public HartFrame HartFrame;
    }


    [Serializable]
    public class SubscribeData
    {
        /// <summary>
        /// These three are readonly and set only by the constructor; ExceptionMessage is the only
        /// member settable afterwards.
        /// </summary>
        public readonly long TimeStamp;
        public readonly SubscriptionId SubscriptionId;
        public readonly FdiList<ChangeNotificationData> Values;
        public string ExceptionMessage { get; set; }

        public SubscribeData(long timestamp, SubscriptionId subscriptionId, FdiList<ChangeNotificationData> values)
        {
            TimeStamp = timestamp;
            SubscriptionId = subscriptionId;
            Values = values;
        }


    }
}
