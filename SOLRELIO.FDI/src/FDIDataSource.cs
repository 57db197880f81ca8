namespace SOLRELIO.FDI
{
    using SOLRELIO.Common;
    using SOLRELIO.Core;
    using SOLRELIO.Data;
    using SOLRELIO.Network;
    using SOLRELIO.Util;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// HART Data source is responsible for reading/writing HART data.
    /// </summary>
    public class FDIDataSource : DataSource, IFDIDataSource
    {
        #region FIELDS
        private string configurationPath = null;
        private string ddConfigurationPath = null;
        
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets or sets the configuration path.
        /// </summary>
        /// <value>
        /// Configuration Path.
        /// </value>
        public string ConfigurationPath
        {
            get { return this.configurationPath; }
            set { this.configurationPath = value; }
        }

        /// <summary>
        /// Gets or sets the DD configuration path.
        /// </summary>
        /// <value>
        /// DD Configuration Path.
        /// </value>
        public string DDConfigurationPath
        {
            get { return this.ddConfigurationPath; }
            set { this.ddConfigurationPath = value; }
        }

        /// <summary>
        /// Gets or sets the Plugin configuration.
        /// </summary>
        /// <value>
        /// The Plugin configuration.
        /// </value>
        public DDConfiguration DDConfiguration
        {
            get
            {
                return _DDConfiguration;
            }
            set
            {
                _DDConfiguration = value;
            }
        }
        #endregion

        #region VARIABLES
        /// <summary>
        /// Variable to store DDConfiguration
        /// </summary>
        private DDConfiguration _DDConfiguration = null;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Leaves the DD configuration and channel unset, so Initialize must run before Read or
        /// Write.
        /// </summary>
        public FDIDataSource(IDPIApplication dpiApplication)
            : base(dpiApplication)
        {
        }

        /// <summary>
        /// DataSource Constructor which initializes the connection Properties.
        /// </summary>
        /// <param name="connectionProperties">Connection Properties for the DataSource Object</param>
        public FDIDataSource(NamedProperties connectionProperties, IDPIApplication dpiApplication)
            : base(connectionProperties, dpiApplication)
        {
            
        }

        /// <summary>
        /// The tag is checked for null or empty but not stored. Only the communication status is
        /// reset to zero.
        /// </summary>
        public FDIDataSource(String deviceTag)
        {
            Guard.StringNotNullOrEmpty(deviceTag, "deviceTag");
            this._CommunicationStatus = 0; 
        }

        #endregion

        #region Actions

        /// <summary>
        /// Initializes the HART Channel and HART through DPI framework.
        /// </summary>
        /// <param name="channel">The channel specified to communicate with HART device via HART modem.</param>
        public void Initialize(IChannel channel)
        {
            // The channel is checked first, so a null channel throws before any DD configuration
            // is built or replaced.
            Guard.ArgumentNotNull(channel, "channel");
            // The DD configuration is rebuilt on every call and takes the path current at that
            // moment. Set DDConfigurationPath before calling this.
            this._DDConfiguration = new DDConfiguration(this);
            this._DDConfiguration.ConfigurationPath = this.DDConfigurationPath;
            this._DDConfiguration.Initialize();
            // The channel is stored before it is requested, so it is already set if the request
            // calls back into this data source.
            this._Channel = channel;
            this._Channel.RequestChannel(this);
        }

        /// <summary>
        /// Read the item values from the remote device.
        /// </summary>
        /// <param name="context">Operation Context</param>
        /// <param name="itemsToRead">Collection of items to be read.</param>
        /// <param name="values">Item values received after the read operation.</param>
        /// <param name="diagnosticInfo">Diagnostics info of the read operation.</param>
        /// <returns>StatusCode of the Read operation.</returns>
        public override StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResult[] values, out DiagnosticInfo[] diagnosticInfos)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToRead, "itemsToRead");
            
            int currentIndex = 0;
            StatusCode returnStatus = StatusCode.Good;
            ItemValueResult tempResultsToUpdate = null;

            //Create the appropriate size of results and diagnostics info array.
            values = new ItemValueResult[itemsToRead.Count];
            diagnosticInfos = new DiagnosticInfo[itemsToRead.Count];

            //Initialize the results with an error status code.
            foreach (Item currentItem in itemsToRead)
            {
                // Create the results and add it to the main result set.
                ItemValueResult tempResults = new ItemValueResult(new ItemIdentifier(currentItem.Name));
                // Every slot is preset to this error code. An item that neither pass returns keeps
                // it, and nothing is left null.
                tempResults.StatusCode = (StatusCode)5104;

                currentIndex = itemsToRead.IndexOf(currentItem);
                // IndexOf on an item taken from the same collection is always below Count, so
                // every slot is filled.
                if (currentIndex < itemsToRead.Count)
                {
                    values[currentIndex] = tempResults;
                }
            }

            DDCommand ddCommand = new DDCommand(this, _Channel);
            ItemValueResultCollection result = null;
            DiagnosticInfoCollection diagnosticInfo = null;

            //Execute the read operation.
            returnStatus = ddCommand.Read(context, itemsToRead, out result, out diagnosticInfo);
            if (null != result)
            {
                //Update the results set with the specified values.
                foreach (ItemValueResult currentResult in result)
                {
                    tempResultsToUpdate = currentResult;
                    // returnStatus holds the last non-good status seen. Once an item fails, it
                    // stays non-good for the rest of the loop.
                    if (!StatusCode.IsGood(tempResultsToUpdate.StatusCode))
                    {
                        returnStatus = tempResultsToUpdate.StatusCode;
                        Log.Error("Error while reading the item " + tempResultsToUpdate.Name + " Status : " + tempResultsToUpdate.StatusCode);
                    }

                    // Results are matched back by name. If two requested items share a name, both
                    // map to the first index.
                    currentIndex = itemsToRead.IndexOf(tempResultsToUpdate.Name);
                    if (currentIndex < values.Length)
                    {
                        //Update the values of the Read Result list.
                        values[currentIndex] = tempResultsToUpdate;
                        // An item read with a value keeps its own status. Only an item the read
                        // left without a value takes the running status, since a read that fails
                        // as a whole leaves its items at the default Good status.
                        if (null == values[currentIndex].Value)
                            values[currentIndex].StatusCode = returnStatus;
                    }
                }
            }

            ItemCollection readItems = new ItemCollection();
            Dictionary<string, List<string>> readCmds = new Dictionary<string, List<string>>();
            foreach (Item currentItem in itemsToRead)
            {
                // An item counts as read once the batch result holds its name, whatever its
                // status. A failed batch item is not retried below.
                if (!result.Contains(currentItem.Name))
                {
                    readItems.Add(currentItem);
                }
            }

            if (readItems.Count > 0)
            {
                foreach (Item item in readItems)
                {
                    if (null == item)
                    {
                        continue;
                    }
                    // Items are grouped by the read command that carries them, so each command is
                    // sent once for all its items.
                    string readCommandName = this._DDConfiguration.GetReadCommandNameForItem(item.Name);
                    if (string.IsNullOrEmpty(readCommandName))
                    {
                        Log.Error(string.Format("HartDataSource::Read: ReadCommand is not available for the item {0}", item.Name));
                        // An item with no mapped command is skipped and keeps its preset error
                        // status.
                        continue;
                    }
                    if (readCmds.ContainsKey(readCommandName))
                    {
                        // This stops an item from appearing twice in one command's request when it
                        // was listed twice in itemsToRead.
                        if (!readCmds[readCommandName].Contains(item.Name))
                        {
                            readCmds[readCommandName].Add(item.Name);
                        }
                    }
                    else
                    {
                        List<string> lsitItms = new List<string>();
                        lsitItms.Add(item.Name);
                        readCmds.Add(readCommandName, lsitItms);
                    }
                }
                foreach (string cmdname in readCmds.Keys)
                {
                    // A null configuration aborts the whole read with Bad, and results gathered so
                    // far are not returned as a status.
                    if (null == this._DDConfiguration)
                    {
                        //Return status code Bad
                        return StatusCode.Bad;
                    }
                    if (string.IsNullOrEmpty(cmdname))
                    {
                        continue;
                    }
                    HartCommand hartCmd = this._DDConfiguration.GetCommandByName(cmdname);
                    if (null == hartCmd)
                    {
                        Log.Error(string.Format("HartDataSource::Read:Unable to get HartCommand for the commandName {0}", cmdname));
                        // Items of a command that cannot be resolved keep their preset error
                        // status. The other commands are still run.
                        continue;
                    }
                    else
                    {
                        ItemCollection itemsInCmd = new ItemCollection();
                        foreach (string cItem in readCmds[cmdname])
                        {
                            if (null == cItem)
                            {
                                continue;
                            }
                            itemsInCmd.Add(new Item(cItem));
                        }
                        ItemValueResultCollection resultCmd = null;
                        // diagnosticInfo is overwritten by each command, so only the last
                        // command's diagnostics remain.
                        StatusCode cmdStatus = hartCmd.Read(context, itemsInCmd, out resultCmd, out diagnosticInfo);
                        // Trace every failed status
                        if (StatusCode.IsError(cmdStatus))
                        {
                            // An error from the command becomes the running status, which is then
                            // stamped on the items that follow and were left without a value.
                            returnStatus = cmdStatus;
                        }

                        foreach (ItemValueResult currentCmdResult in resultCmd)
                        {
                            tempResultsToUpdate = currentCmdResult;
                            if (!StatusCode.IsGood(tempResultsToUpdate.StatusCode))
                            {
                                returnStatus = tempResultsToUpdate.StatusCode;
                                Log.Error("Error while reading the item " + tempResultsToUpdate.Name + " Status : " + tempResultsToUpdate.StatusCode);
                            }

                            currentIndex = itemsToRead.IndexOf(tempResultsToUpdate.Name);
                            if (currentIndex < values.Length)
                            {
                                //Update the values of the Read Result list.
                                values[currentIndex] = tempResultsToUpdate;
                                if (null == values[currentIndex].Value)
                                    values[currentIndex].StatusCode = returnStatus;
                            }
                        }
                    }
                }
            }

            return returnStatus;
        }

        /// <summary>
        /// Read the item values from the remote device.
        /// </summary>
        /// <param name="context">Operation Context</param>
        /// <param name="itemsToRead">Collection of items to be read.</param>
        /// <param name="values">Item values received after the read operation.</param>
        /// <param name="diagnosticInfo">Diagnostics info of the read operation.</param>
        /// <returns>StatusCode of the Read operation.</returns>
        public override StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfo)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToRead, "itemsToRead");

            StatusCode returnStatus = StatusCode.Good; 
            // Stays null unless a DDCommand or HartCommand read assigns it.
            diagnosticInfo = null;
            values = new ItemValueResultCollection();
            int updateCount = 0;
            foreach (Item currentItem in itemsToRead)
            {
                ItemValueResult result = new ItemValueResult(new ItemIdentifier(currentItem.Name));
                // Entries are created without a status, so callers cannot tell an unread item from
                // a read item by status in this overload.
                values.Add(result);
            }

            ItemValueResultCollection result1 = null;
            DDCommand ddCommand = new DDCommand(this, _Channel);
            if (null != ddCommand)
            {
                returnStatus = ddCommand.Read(context, itemsToRead, out result1, out diagnosticInfo);
                if (null != result1)
                {
                    foreach (ItemValueResult currentResult in result1)
                    {
                        if (!StatusCode.IsGood(currentResult.StatusCode))
                            Log.Error(string.Format("Error while reading the item {0}",currentResult.Name));
                        if (values.Contains(currentResult.Name))
                        {
                            // updateCount counts the values copied across both passes. It is not
                            // returned.
                            updateCount++;
                            ItemValueResult valueResult = values[currentResult.Name];
                            valueResult.Value = currentResult.Value;
                        }
                        // A failing result replaces the overall status, so a later item that
                        // succeeds does not hide an earlier failure.
                        if (!StatusCode.IsGood(currentResult.StatusCode))
                            returnStatus = currentResult.StatusCode;
                    }

                }
            }

            ItemCollection readItems = new ItemCollection();
            Dictionary<string, List<string>> readCmds = new Dictionary<string, List<string>>();
            foreach (Item currentItem in itemsToRead)
            {
                // As in the array overload, an item is sent to the per-command pass only when the
                // batch result lacks its name.
                if (!result1.Contains(currentItem.Name))
                {
                    readItems.Add(currentItem);
                }
            }

            if (readItems.Count > 0)
            {
                foreach (Item item in readItems)
                {
                    if (null == item)
                    {
                        continue;
                    }
                    string readCommandName = this._DDConfiguration.GetReadCommandNameForItem(item.Name);
                    if (string.IsNullOrEmpty(readCommandName))
                    {
                        Log.Error(string.Format("HartDataSource::Read: ReadCommand is not available for the item {0}", item.Name));
                        continue;
                    }
                    if (readCmds.ContainsKey(readCommandName))
                    {
                        if (!readCmds[readCommandName].Contains(item.Name))
                        {
                            readCmds[readCommandName].Add(item.Name);
                        }
                    }
                    else
                    {
                        List<string> lsitItms = new List<string>();
                        lsitItms.Add(item.Name);
                        readCmds.Add(readCommandName, lsitItms);
                    }
                }
                foreach (string cmdname in readCmds.Keys)
                {
                    if (null == this._DDConfiguration)
                    {
                        //Return status code Bad
                        return StatusCode.Bad;
                    }
                    if (string.IsNullOrEmpty(cmdname))
                    {
                        continue;
                    }
                    HartCommand hartCmd = this._DDConfiguration.GetCommandByName(cmdname);
                    if (null == hartCmd)
                    {
                        Log.Error(string.Format("HartDataSource::Read:Unable to get HartCommand for the commandName {0}", cmdname));
                        continue;
                    }
                    else
                    {
                        ItemCollection itemsInCmd = new ItemCollection();
                        foreach (string cItem in readCmds[cmdname])
                        {
                            if (null == cItem)
                            {
                                continue;
                            }
                            itemsInCmd.Add(new Item(cItem));
                        }
                        ItemValueResultCollection resultCmd = null;
                        StatusCode cmdStatus = hartCmd.Read(context, itemsInCmd, out resultCmd, out diagnosticInfo);
                        // Trace every failed status
                        if (StatusCode.IsError(cmdStatus))
                        {
                            // Only a later failing item's status replaces this in the loop below.
                            returnStatus = cmdStatus;
                        }

                        if (null != resultCmd)
                        {
                            foreach (ItemValueResult currentCmdResult in resultCmd)
                            {
                                if (!StatusCode.IsGood(currentCmdResult.StatusCode))
                                    Log.Error(string.Format("Error while reading the item {0}", currentCmdResult.Name));
                                if (values.Contains(currentCmdResult.Name))
                                {
                                    updateCount++;
                                    ItemValueResult valueResult = values[currentCmdResult.Name];
                                    valueResult.Value = currentCmdResult.Value;
                                }
                                // As in the batch pass, only a failing item replaces the
                                // returned status.
                                if (!StatusCode.IsGood(currentCmdResult.StatusCode))
                                    returnStatus = currentCmdResult.StatusCode;
                            }
                        }
                    }
                }
            }

            return returnStatus;
        }
        #endregion

        /// <summary>
        /// Writes the item values to the remote device.
        /// </summary>
        /// <param name="context">Operation Context.</param>
        /// <param name="itemsToWrite">Items to be written into the remote device.</param>
        /// <param name="results">Results of the write operation.</param>
        /// <param name="diagnosticInfo">Diagnostics info for the write operation.</param>
        /// <returns>StatusCode of the Write operation.</returns>
        public override StatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection results, out DiagnosticInfoCollection diagnosticInfo)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToWrite, "itemsToWrite");

            StatusCode returnStatus = StatusCode.Good;
            diagnosticInfo = null;
            results = new ItemResultCollection();
            ItemResult itemResult;
            foreach (ItemValue item in itemsToWrite)
            {
                itemResult = new ItemResult();
                itemResult.Name = item.Name;
                // This is the preset status that items keep if the DD command reports no result
                // for them.
                itemResult.StatusCode = (StatusCode)5100;
                results.Add(itemResult);
            }

            // Instantiate the DDCommand object to write
            DDCommand ddCommand = new DDCommand(this, _Channel);
            if (null != ddCommand)
            {
                ItemResultCollection resultDD = null;
                // Write operation through the DD command.
                returnStatus = ddCommand.Write(context, itemsToWrite, out resultDD, out diagnosticInfo);
                // A non-good DD status returns at once, leaving every item at its preset error
                // code.
                if (!StatusCode.IsGood(returnStatus))
                    return returnStatus;

                if (null != resultDD)
                {
                    foreach (ItemResult currentResult in resultDD)
                    {
                        itemResult = currentResult;
                        if (results.Contains(itemResult.Name))
                        {
                            ItemResult result = results[itemResult.Name];
                            result.StatusCode = itemResult.StatusCode;
                        }
                    }
                }
            }

            // After the loop, the overall status is given only to items whose status is good, so
            // a per-item failure, or the preset code of an item the DD command did not write, is
            // kept.
            foreach (ItemResult result in results)
            {
                if (StatusCode.IsGood(result.StatusCode))
                    result.StatusCode = (StatusCode)returnStatus.Code;
            }
            return returnStatus;
        }

        /// <summary>
        /// Write the item values onto the remote device.
        /// </summary>
        /// <param name="context">Operation Context</param>
        /// <param name="itemsToWrite">Collection of items to be write.</param>
        /// <param name="results">Results of the write operation.</param>
        /// <param name="diagnosticInfos">Diagnostics info of the write operation.</param>
        /// <returns>StatusCode of the write operation.</returns>
        public override StatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToWrite, "itemsToWrite");

            StatusCode returnStatus = StatusCode.Good;
            int index;
            Dictionary<string, List<string>> writeCmds = new Dictionary<string, List<string>>();

            //Initialize the results with an error status code.            
            foreach (ItemValue item in itemsToWrite)
            {
                // IndexOf with duplicate names returns the first match, so a later duplicate
                // overwrites that same slot.
                index = itemsToWrite.IndexOf(item);
                if (index < results.Length)
                {
                    ItemResult result = new ItemResult();
                    result.Name = item.Name;
                    // Items the DD write does not report keep this preset error code.
                    result.StatusCode = (StatusCode)5100;
                    results[index] = result;
                }
            }
            ItemResultCollection result1 = null;
            DiagnosticInfoCollection diagnosticInfo = null;
           
            // Instantiate the DDCommand object to write the cfg param.
            DDCommand ddCommand = new DDCommand(this, _Channel);
            returnStatus = ddCommand.Write(context, itemsToWrite, out result1, out diagnosticInfo);

            if (null != result1)
            {
                
                foreach (ItemResult currentResult in result1)
                {
                    ItemValue temp =null;

                    // Results whose names were not requested are ignored.
                    if (itemsToWrite.Contains(currentResult.Name))
                    {
                        temp = itemsToWrite[currentResult.Name];
                        index = itemsToWrite.IndexOf(temp);
                        if (index != -1)
                        {
                            if (index < results.Length)
                            {
                                ItemResult result = results[index];
                                result.StatusCode = currentResult.StatusCode;
                            }
                        }
                    }
                }
                
                // Returns the same value as the fall-through below. The status is the DD command's
                // overall result whether or not result1 is null.
                if (!StatusCode.IsGood(returnStatus))
                    return returnStatus;                
            }
          
            return returnStatus;
        }

        protected override void Dispose(bool disposing)
        {
            // Only a true dispose releases the DD configuration. The finalizer path leaves managed
            // objects to the base class.
            if (disposing)
            {
                if (null != _DDConfiguration)
                {
                    _DDConfiguration.Dispose();
                    // Clearing the field makes a repeated Dispose a no-op for the configuration.
                    _DDConfiguration = null;
                }
                
            }
            base.Dispose(disposing);
        }
    }
}
