/*
 * Reads and writes device values by name: each requested name is looked up in the data source's DD
 * item list, matches become ClientSideItem entries of a ClientGroup, and ExecuteCommand sends the
 * group as one synchronous query on the FDI channel master. A reply that carries data replaces the
 * group. Read and Write then turn each returned item into a per-name result with a numeric code
 * and text from GetErrorMessage. ExecuteCommand records whether the exchange succeeded as
 * communication status 0 or 1.
 */
using System.Collections.Generic;
using System.Linq;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.FDI;
using SOLRELIO.Data;
using SOLRELIO.Util;

namespace SOLRELIO.FDI
{
    public class DDCommand
    {
        FDIChannelMaster _ChannelMaster = null;
        IFDIDataSource _DataSource = null;

        /// <summary>
        /// A channel that is not an FDIChannelMaster, or a data source that is not an
        /// IFDIDataSource, throws InvalidCastException here rather than on first use.
        /// </summary>
        public DDCommand(IDataSource dataSource, IChannel channel)
        {
            Guard.ArgumentNotNull(dataSource, "dataSource");
            Guard.ArgumentNotNull(channel, "channel");
            _ChannelMaster = (FDIChannelMaster)channel;
            _DataSource = (IFDIDataSource)dataSource;
        }

        /// <summary>
        /// Returns the status of the one channel exchange; per-item codes are in results, and names
        /// with no DD definition get no result at all.
        /// </summary>
        public StatusCode Read(
            OperationContext context,
            ItemCollection itemsToRead,
            out ItemValueResultCollection results,
            out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToRead, "itemsToRead");

            StatusCode retValue = StatusCode.Bad;
            results = new ItemValueResultCollection();
            diagnosticInfoCollection = null;

            #region Prepare Client Group

            ClientGroup clientGroup = new ClientGroup();
            clientGroup.ItemCollection = new List<ClientSideItem>();

            foreach (Data.Item item in itemsToRead)
            {

                // The first DD item with a matching Name supplies the VarName sent to the device,
                // while the requested name labels the result.
                var result = _DataSource.DDConfiguration.DDItemCollection
                                    .Where(I => I.Name == item.Name)
                                    .FirstOrDefault();

                if (result != null) // item is found
                {
                    clientGroup.ItemCollection.Add(new ClientSideItem(item.Name, result.VarName));
                }
                else
                {
                    Log.Info("DDItem definition is missed for " + item.Name);
                }
            }
            #endregion

            // With no DD item there is nothing to read here (the worker refuses an empty group);
            // the items are left to the HART commands.
            if (clientGroup.ItemCollection.Count == 0)
                return StatusCode.Good;

            retValue = ExecuteCommand(ref clientGroup, AccessType.Read);

            // The group here may be the channel's reply; if two items share a name, only the first
            // becomes a result.
            foreach (ClientSideItem item in clientGroup.ItemCollection)
            {
                if (!results.Contains(item.Name))
                {
                    ItemValueResult resultValue = new ItemValueResult();
                    resultValue.Name = item.Name;
                    resultValue.Value = item.Value;
                    resultValue.StatusCode.Code = (int)item.StatusCode;
                    resultValue.StatusCode.Message = GetErrorMessage(resultValue.StatusCode.Code);

                    results.Add(resultValue);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Same flow as Read, but a DD match also supplies the item's Type, and entries with a null
        /// value are dropped without a log line.
        /// </summary>
        public StatusCode Write(
            OperationContext context,
            ItemValueCollection itemsToWrite,
            out ItemResultCollection results,
            out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToWrite, "itemsToWrite");

            StatusCode retValue = StatusCode.Bad;
            results = new ItemResultCollection();
            diagnosticInfoCollection = null;

            #region Prepare Client Group

            ClientGroup clientGroup = new ClientGroup();
            clientGroup.ItemCollection = new List<ClientSideItem>();

            foreach (ItemValue item in itemsToWrite)
            {
                var result = _DataSource.DDConfiguration.DDItemCollection
                                    .Where(I => I.Name == item.Name)
                                    .FirstOrDefault();

                if (result != null && item.Value != null) // item is found
                {
                    clientGroup.ItemCollection.Add(new ClientSideItem(item.Name, result.VarName, item.Value, result.Type));
                }
            }

            #endregion

            // With no item to write, nothing is sent (the worker refuses an empty group) and the
            // write fails.
            if (clientGroup.ItemCollection.Count == 0)
                return retValue;

            retValue = ExecuteCommand(ref clientGroup, AccessType.Write);

            foreach (ClientSideItem item in clientGroup.ItemCollection)
            {
                if (!results.Contains(item.Name))
                {
                    ItemResult resultValue = new ItemResult();
                    resultValue.Name = item.Name;
                    resultValue.StatusCode = new StatusCode();
                    resultValue.StatusCode.Code = (int)item.StatusCode;
                    resultValue.StatusCode.Message = GetErrorMessage(resultValue.StatusCode.Code);

                    results.Add(resultValue);
                }
            }

            return retValue;
        }

        /// <summary>
        /// The int is reinterpreted as uint, so -1 becomes 4294967295, and that decimal text is
        /// parsed as an Fdi.DeviceAccess.StatusCode whose ToString is returned; only if parsing
        /// fails is "Error occured - &lt;number&gt;" returned.
        /// </summary>
        private string GetErrorMessage(int statusCode)
        {
            Fdi.DeviceAccess.StatusCode status;
            uint success = (uint)statusCode;
            bool parsed = System.Enum.TryParse<Fdi.DeviceAccess.StatusCode>(success.ToString(), out status);
            if (!parsed)
            {
                return string.Format("{0} - {1}", "Error occured", success.ToString());
            }

            return status.ToString();
        }


        /// <summary>
        /// clientGroup is passed by ref because a reply with data replaces the caller's group, and
        /// Read and Write take values and item codes from it.
        /// </summary>
        public StatusCode ExecuteCommand(ref ClientGroup clientGroup, AccessType accessType)
        {
            StatusCode returnCode = StatusCode.Bad;
            ClientChannelData clientChannelData = new ClientChannelData();
            clientChannelData.ClientGroup = clientGroup;
            clientChannelData.AccessType = accessType;


            ChannelQuery query = new ChannelQuery();
            query.Data = clientChannelData;

            // A freshly created query gets a default context with priority 1.
            if (null == query.Context)
            {
                query.Context = new OperationContext();
                query.Context.Priority = 1;
            }
            _ChannelMaster.ExecuteQuerySync(query);

            // A missing result, response or response status counts as a communication failure:
            // status 1 is set, Bad is returned, and the group stays as sent.
            FDIAsyncQueryResult asyncQueryResult = query.AsyncResult as FDIAsyncQueryResult;
            if (asyncQueryResult == null || asyncQueryResult.Response == null || asyncQueryResult.Response.StatusCode == null)
            {
                _DataSource.SetCommunicationStatus(1);

                return returnCode;
            }

            returnCode = new StatusCode(asyncQueryResult.Response.StatusCode.Code, asyncQueryResult.Response.StatusCode.Message);

            // Code 5101 also sets status 1; the code is returned, but the reply's group is not
            // taken over.
            if (returnCode == 5101u)
            {
                _DataSource.SetCommunicationStatus(1);
                return returnCode;
            }

            // A reply without data leaves the items as sent, yet status 0 is still set.
            if (asyncQueryResult.Response.Data != null)
            {
                clientGroup = asyncQueryResult.ClientGroup;
            }

            _DataSource.SetCommunicationStatus(0);

            return returnCode;
        }
    }
}
