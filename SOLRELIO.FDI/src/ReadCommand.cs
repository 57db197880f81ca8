/*
 * Serves reads by matching each requested item name against the reply parameters of the
 * transaction definitions from GetTransactionCollection. Each matching definition is collected
 * once by name, then each collected transaction is run and the reply values of all requested items
 * it returned are copied into the result list. ProcessTransaction fills in default request values,
 * reloads base.Responses from the definition and calls ExecuteCommand, and Read then takes values
 * from base.Responses, so that shared field links the steps. Write does no access and returns Bad.
 */
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.Network;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace SOLRELIO.FDI
{
    public class ReadCommand : HartCommand
    {
        /// <summary>
        /// Transactions to run in one Read, keyed by element name so a transaction matched by
        /// several items runs once.
        /// </summary>
        private Dictionary<string, ConfigurationElement> _TransactionElements;
        public ReadCommand(IDataSource dataSource, HartCommandDefinition tag, DDConfiguration config, IChannel channel)
            : base(dataSource, tag, config, channel)
        {
            _TransactionElements = new Dictionary<string, ConfigurationElement>();
        }

        /// <summary>
        /// Returns the status of the last transaction run, or Good when no item matched any
        /// transaction. An item present in the replies of two collected transactions gets two
        /// entries in values.
        /// </summary>
        public override SOLRELIO.Common.StatusCode Read(SOLRELIO.Common.OperationContext context, SOLRELIO.Data.ItemCollection itemsToRead, out SOLRELIO.Data.ItemValueResultCollection values, out SOLRELIO.Common.DiagnosticInfoCollection diagnosticInfo)
        {
            _Context = context;
            StatusCode status = StatusCode.Good;
            values = new ItemValueResultCollection();
            // Left null on every path.
            diagnosticInfo = null;

            ConfigurationElementCollection transactionDefinitionCollection = GetTransactionCollection();
            // Cleared first because the dictionary is an instance field reused across calls.
            _TransactionElements.Clear();
            foreach (Item item in itemsToRead)
            {
                if (item == null) continue;

                string itemName = item.Name;

                foreach (ConfigurationElement obj in transactionDefinitionCollection)
                {
                    if (obj == null) continue;

                    // This replaces base.Responses for each definition scanned; ProcessTransaction
                    // reloads it before running, so the scan's last value is not what the result
                    // loop reads.
                    base.Responses = GetReplyParameters(obj);

                    // Matching is by exact, case-sensitive name; null means this definition does
                    // not reply with the item.
                    IParameter param = Responses.Where(P => P.Name == itemName).FirstOrDefault();

                    if (param == null) continue;

                    // Dictionary.Add would throw on a repeated name, hence the check; the entry
                    // keeps the last element seen with that name.
                    if (_TransactionElements.ContainsKey(obj.Name))
                    {
                        _TransactionElements[obj.Name] = obj;
                    }
                    else
                    {
                        _TransactionElements.Add(obj.Name, obj);
                    }
                }
            }

            foreach (ConfigurationElement obj in _TransactionElements.Values)
            {
                if (obj == null) continue;
                // Each run's status replaces the previous one, so the returned status reflects
                // only the last transaction.
                status = ProcessTransaction(obj);

                foreach (Item item in itemsToRead)
                {
                    ItemValueResult valueResult = new ItemValueResult();

                    // A null Responses ends Read at once with Bad; values keeps the entries
                    // already added.
                    if (base.Responses == null)
                    {
                        Log.Error("ReadCommand :: Read : Failed to read parameters. Response or Parameters is Null.");
                        status = StatusCode.Bad; ;
                        return status;
                    }

                    // Every requested item found in this transaction's replies gets a result, not
                    // only the item that caused the match.
                    IParameter value = Responses.Where(P => P.Name == item.Name).FirstOrDefault();

                    if (value == null) continue;

                    // On an error status the entry is still added, with a null value and that
                    // status, so callers see which items failed.
                    if (StatusCode.IsError(status))
                    {
                        valueResult.Name = value.Name;
                        valueResult.Value = null;
                        valueResult.StatusCode = (StatusCode)status.Code;
                        values.Add(valueResult);
                    }
                    else
                    {
                        valueResult.Name = value.Name;
                        valueResult.Value = value.Value;
                        valueResult.StatusCode = (StatusCode)status.Code;
                        values.Add(valueResult);
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Returns Bad for a null definition without touching Requests or Responses; otherwise
        /// returns the result of ExecuteCommand.
        /// </summary>
        private StatusCode ProcessTransaction(ConfigurationElement transactionDefinition)
        {
            StatusCode status = StatusCode.Bad;

            if (transactionDefinition == null)
            {
                Log.Debug("ReadCommand::ProcessTransaction:Transaction Defintion is null");
                return status;
            }

            RequestParameterCollection requestCollection = GetRequestParameters(transactionDefinition);
            // Requests is only replaced when the definition has request parameters; with none,
            // base.Requests keeps what an earlier transaction set.
            if (requestCollection.Count > 0)
            {
                CalculateDataToWrite(requestCollection);
            }


            // Recollect the Responses.
            base.Responses = GetReplyParameters(transactionDefinition);

            status = ExecuteCommand();

            return status;
        }

        /// <summary>
        /// Builds a new request list with null entries dropped and missing values defaulted, then
        /// replaces base.Requests with it.
        /// </summary>
        private void CalculateDataToWrite(RequestParameterCollection requestCollection)
        {
            RequestParameterCollection requests = new RequestParameterCollection();
            // count advances only for non-null requests. For example, [null, A without value, B
            // without value] gives A the entry at 0 and B the entry at 1.
            int count = 0;
            foreach (Parameter requestItem in requestCollection)
            {
                if (requestItem == null) continue;

                if (requestItem.Value == null)
                {
                    // A request without a value gets a default from FDIConstants.Value by
                    // position; positions past the table get 0, as the table's entries are.
                    requestItem.Value = SOLRELIO.FDI.FDIConstants.Value.ElementAtOrDefault(count);
                }
                requests.Add(requestItem);
                count++;
            }
            base.Requests = requests;
        }

        /// <summary>
        /// Write performs no device access; it returns Bad with results and diagnosticInfo left
        /// null.
        /// </summary>
        public override StatusCode Write(OperationContext context, SOLRELIO.Data.ItemValueCollection itemsToWrite, out SOLRELIO.Data.ItemResultCollection results, out SOLRELIO.Common.DiagnosticInfoCollection diagnosticInfo)
        {
            results = null;
            diagnosticInfo = null;
            
            StringBuilder itemNameBuilder = new StringBuilder();
            foreach (ItemValue itemValue in itemsToWrite)
            {
                // Names are joined with no separator, so items A and B give AB.
                itemNameBuilder.Append(itemValue.Name);
            }

            Debug.Assert(true, string.Format("ReadCommand::Write:WriteCommand is not available for the parameters {0}", itemNameBuilder));
            return StatusCode.Bad;
        }

        /// <summary>
        /// With disposable true the transaction dictionary is cleared and released; the base
        /// Dispose runs in both cases.
        /// </summary>
        public override void Dispose(bool disposable)
        {
            if (disposable)
            {
                // The null check lets Dispose run more than once.
                if (_TransactionElements != null)
                {
                    _TransactionElements.Clear();
                    _TransactionElements = null;
                }
            }
            base.Dispose(disposable);
        }
    }
}
