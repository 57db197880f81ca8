/*
 * Writes item values to a device by running each transaction of this command's definition. Write
 * matches item names to the transaction's request parameter names, reads any other request values
 * from the data source, then calls ExecuteCommand to pack, send and unpack. The base-class request
 * collection is replaced before each send, so transactions run one after another. Read always
 * returns Bad.
 */
using System;
using System.Diagnostics;
using System.Text; 

using SOLRELIO.Configuration;
using SOLRELIO.Data;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.FDI
{
    public class WriteCommand : HartCommand
    {
        public WriteCommand(IDataSource dataSource, HartCommandDefinition tag, DDConfiguration config, IChannel channel)
            : base(dataSource,tag, config, channel)
        {
        }

        public override StatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, 
                                            out ItemResultCollection results, out DiagnosticInfoCollection diagnosticInfo)
        {
            // Kept in the base field, which Dispose clears.
            _Context = context;
            StatusCode retVal = StatusCode.Good;
            results = new ItemResultCollection();
            diagnosticInfo = new DiagnosticInfoCollection();

            // One result entry per item, in item order, is created before any transaction runs.
            foreach (ItemValue item in itemsToWrite)
            {
                ItemResult resultItem = new ItemResult(new ItemIdentifier(item.Name));
                results.Add(resultItem);
            }

            // Only children holding a Request or Reply element are returned; with none, the loop
            // is skipped and Good is returned without sending anything.
            ConfigurationElementCollection commandElementCollection = GetTransactionCollection();

            if (0 < commandElementCollection.Count)
            {
                foreach (ConfigurationElement transaction in commandElementCollection)
                {
                    if (null == transaction)
                    {
                        continue;
                    }


                    // This can be null when a request child is not a HART parameter definition;
                    // IsValidTransaction then returns false and the transaction is skipped.
                    RequestParameterCollection requestCollection = GetRequestParameters(transaction);

                    // Fill unmatched request parameters with item values 

                    if (false == IsValidTransaction(itemsToWrite, requestCollection, out ItemCollection itemsToRead))
                    {
                        // A transaction is sent only if at least one of its request parameters
                        // names an item being written.
                        continue;
                    }

                    if (0 < itemsToRead.Count)
                    {
                        ItemValueResultCollection remainData = null;
                        DiagnosticInfoCollection diagInfo = null;
                        // The current device values fill the request parameters that no written
                        // item supplies, so the frame carries every byte.
                        StatusCode readStatus = _HartDataSource.Read(context, itemsToRead, out remainData, out diagInfo);
                        // When the read fails the transaction is not sent, and the failed status is
                        // returned.
                        if (StatusCode.IsGood(readStatus))
                        {
                            foreach (IParameter reqParam in requestCollection)
                            {
                                // Parameters that the read did not return keep the value from
                                // their definition.
                                if (remainData.Contains(reqParam.Name))
                                {
                                    reqParam.Value = remainData[reqParam.Name].Value;
                                }
                            }
                        }
                        else
                        {
                            retVal = readStatus;
                            continue;
                        }
                    }


                    // assign which have matched request data 
                    Requests = requestCollection;
                    // The status of the first failed transaction is kept; a later success does not
                    // hide it.
                    StatusCode execStatus = ExecuteCommand(); // Execute command will pack the commmand, send request packet and unpack the replyPacket.
                    if (StatusCode.IsGood(retVal))
                    {
                        retVal = execStatus;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Copies matching item values into the request parameters and collects every other
        /// parameter name once into itemsToRead. Returns true if any name matched. For example,
        /// with request parameters A and B and one item A, A takes the item's value, B is added to
        /// itemsToRead, and the result is true. With an empty itemsToWrite the inner loop never
        /// runs, so nothing is read and the result is false.
        /// </summary>
        private bool IsValidTransaction(ItemValueCollection itemsToWrite, RequestParameterCollection requestParameter, out ItemCollection itemsToRead)
        {
            bool retVal = false;
            itemsToRead = new ItemCollection();

            if (null == requestParameter)
            {
                return retVal;
            }

            foreach(IParameter requestParam in requestParameter)
            {
                if(null == requestParam)
                {
                    continue;
                }
                string requestParamName = requestParam.Name;
                foreach(ItemValue item in itemsToWrite)
                {
                    if(null == item)
                    {
                        continue;
                    }
                    if (item.Name == requestParamName)
                    {
                        requestParam.Value = item.Value;
                        retVal = true;
                        break;
                    }
                    else if (false == itemsToWrite.Contains(requestParamName) && false == itemsToRead.Contains(requestParamName))
                    {
                        itemsToRead.Add(new Item(requestParamName) );
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Writes only: this always logs and returns Bad, with no values and null diagnostics.
        /// </summary>
        public override StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfo)
        {
            values = new ItemValueResultCollection();
            diagnosticInfo = null;

            // The names are appended with no separator and are used only in the log message.
            StringBuilder parameterString = new StringBuilder();
            foreach(Item item in itemsToRead)
            {
                parameterString.Append(item.Name);
            }

            Log.Error(string.Format("WriteCommand::Read:ReadCommand is not available for the parameters {0}",parameterString));
            Debug.Assert(true, string.Format("WriteCommand::Read:ReadCommand is not available for the parameters {0}", parameterString));
            return StatusCode.Bad; 
        }
    }
}
