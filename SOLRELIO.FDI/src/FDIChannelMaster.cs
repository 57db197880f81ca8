namespace SOLRELIO.FDI
{
    using SOLRELIO.DataAccess;
    using SOLRELIO.Network;
    using SOLRELIO.Util;
    using Fdi;
    using Fdi.DataTypes;
    using Fdi.DeviceAccess;
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Interop;
    using System.Xml;
    using System.Xml.Linq;
    using StatusCode = SOLRELIO.Common.StatusCode;

    /// <summary>
    /// FDI Channel Master class created to communicate with FDI component and do the device communication
    /// </summary>
    public class FDIChannelMaster : ChannelBase
    {
        /// <summary>
        /// Status code value reported when the channel master fails fatally
        /// </summary>
        private const int ChannelMasterFatalError = 5100;

        /// <summary>
        /// The device access
        /// </summary>
        private IDeviceAccess _DeviceAccess = null;


        /// <summary>
        /// PeekMessage option
        /// </summary>
        private enum PeekMessageOption : int
        {
            /// <summary>
            /// PM_NOREMOVE
            /// </summary>
            PM_NOREMOVE = 0x0000,

            /// <summary>
            /// PM_REMOVE
            /// </summary>
            PM_REMOVE = 0x0001,
        }

        /// <summary>
        /// The _ client group collection
        /// </summary>
        private ClientGroupCollection _ClientGroupCollection = new ClientGroupCollection();

        /// <summary>
        /// Initializes a new instance of the <see cref="FDIChannelMaster"/> class.
        /// </summary>
        /// <param name="deviceAccess">The device access.</param>
        public FDIChannelMaster(IDeviceAccess deviceAccess)
        {
            // The field must be set before base.Start, because Run checks it and returns at once
            // when it is null.
            _DeviceAccess = deviceAccess;

            //Do not have a connection string yet
            _ConnectionProperties = null;

            //start the master thread for processing and async communication
            base.Start();
        }

        /// <summary>
        /// Gets or sets the client group collection.
        /// </summary>
        public ClientGroupCollection ClientGroupCollection
        {
            get { return _ClientGroupCollection; }
            set { _ClientGroupCollection = value; }
        }

        /// <summary>
        /// Reads the items.
        /// </summary>
        /// <param name="clientGroup">The client group.</param>
        /// <returns>FDIAsyncQueryResult IAsyncResult</returns>
        public IAsyncResult ReadItems(ClientGroup clientGroup)
        {

            Guard.ArgumentNotNull(clientGroup, "clientGroup");
            // An empty item collection is rejected, since the results are later matched to items
            // by position.
            Guard.CollectionNotNullOrEmpty(clientGroup.ItemCollection, "clientGroup.ItemCollection");

            StatusCode statuscode = StatusCode.Bad;

            // create a blank query that will be returned to the client
            FDIAsyncQueryResult queryResult = new FDIAsyncQueryResult();

            FdiList<ReadSpecifier> readSpecifier = new FdiList<ReadSpecifier>();

            foreach (ClientSideItem item in clientGroup.ItemCollection)
            {
                // Each item path is placed under ParameterSet, for example item path "PV" becomes
                // "/ParameterSet/PV".
                var path = string.Format("/{0}/{1}", "ParameterSet", item.ItemPath);
                readSpecifier.Add(new ReadSpecifier(new NodeSpecifier(path, true), AttributeType.AttributeBasic));
            }

            // The callback runs when the read finishes; until then the returned result is not
            // completed and callers poll IsCompleted.
            new FDIReadHelper(_DeviceAccess).StartRead(readSpecifier, AttributeType.AttributeBasic, (ReadResponse readResponse) =>
            {
                Response response = readResponse;
                if (response.Exception != null)
                {
                    queryResult.ClientGroup = null;
                    queryResult.Response.StatusCode = statuscode;
                    // statuscode was set just above, so this only matters if StatusCode.Bad yields
                    // null.
                    if (queryResult.Response.StatusCode == null)
                    {
                        queryResult.Response.StatusCode = new StatusCode();
                    }

                    queryResult.Response.StatusCode.Message = statuscode.Message = response.Exception.Message;
                    queryResult.IsCompleted = true;
                    Log.Debug("Read exception occurred in ReadItems" + response.Exception.Message);
                }
                else
                {
                    // Results are assumed to be in the same order and at least as many as the
                    // items, because they are indexed with one running counter.
                    if (readResponse.ReadResults.Count > 0)
                    {
                        int Count = 0;
                        foreach (ClientSideItem item in clientGroup.ItemCollection)
                        {
                            // A null value leaves the item's previous value in place while its
                            // status is still updated.
                            if ((readResponse.ReadResults[Count].Value != null) && (readResponse.ReadResults[Count].Value.Value != null))
                            {
                                item.Value = readResponse.ReadResults[Count].Value.Value;
                            }

                            item.StatusCode = readResponse.ReadResults[Count].StatusCode;
                            if (item.StatusCode == Fdi.DeviceAccess.StatusCode.Good)
                            {
                                // Only the first item can make the group Good, so a later good
                                // item does not hide an earlier failure.
                                if (Count == 0)
                                    statuscode = StatusCode.Good;
                            }
                            else
                            {
                                // This writes Code and Message onto the status object, which
                                // starts as Bad unless the first item made it Good.
                                statuscode.Code = GetErrorCode(readResponse.ReadResults[Count].StatusCode);
                                statuscode.Message = GetErrorMessage(readResponse.ReadResults[Count].StatusCode);
                                Log.Error(string.Format("{0} item failed to read, Status code is {1}", item.Name, item.StatusCode));
                            }

                            Count++;
                        }
                    }

                    // With zero results the group is still returned, with status Bad and item
                    // values untouched.
                    queryResult.ClientGroup = clientGroup;
                    queryResult.Response.StatusCode = statuscode;
                    queryResult.IsCompleted = true;
                }
            });

            return queryResult;
        }

        /// <summary>
        /// Writes the items.
        /// </summary>
        /// <param name="clientGroup">The client group.</param>
        /// <returns>FDIAsyncQueryResult IAsyncResult</returns>
        public IAsyncResult WriteItems(ClientGroup clientGroup)
        {
            Guard.ArgumentNotNull(clientGroup, "clientGroup");
            Guard.CollectionNotNullOrEmpty(clientGroup.ItemCollection, "clientGroup.ItemCollection");

            StatusCode statuscode = StatusCode.Bad;
            FDIAsyncQueryResult queryResult = new FDIAsyncQueryResult();

            FdiList<WriteSpecifier> writeSpecifier = new FdiList<WriteSpecifier>();
            foreach (ClientSideItem item in clientGroup.ItemCollection)
            {
                // Each item value is converted by its declared type before it is sent; see
                // TypeCastDataType.
                var dataType = TypeCastDataType(item);
                var path = string.Format("/{0}/{1}", "ParameterSet", item.ItemPath);
                writeSpecifier.Add(new WriteSpecifier(new NodeSpecifier(path, true), dataType));
            }

            new FDIWriteHelper(_DeviceAccess).StartWrite(writeSpecifier, (WriteResponse writeResponse) =>
            {
                Response response = writeResponse;
                if (response.Exception != null)
                {
                    queryResult.Response.StatusCode = statuscode;
                    if (queryResult.Response.StatusCode == null)
                    {
                        queryResult.Response.StatusCode = new StatusCode();
                    }

                    queryResult.Response.StatusCode.Message = statuscode.Message = response.Exception.Message;
                    queryResult.IsCompleted = true;
                    Log.Debug("Write exception occurred WriteItems " + response.Exception.Message);
                }
                else
                {
                    int Count = 0;
                    foreach (ClientSideItem item in clientGroup.ItemCollection)
                    {
                        item.StatusCode = writeResponse.WriteResults[Count].ResultCode;
                        if (item.StatusCode == Fdi.DeviceAccess.StatusCode.Good)
                        {
                            statuscode = StatusCode.Good;
                        }
                        else
                        {
                            statuscode.Code = GetErrorCode(writeResponse.WriteResults[Count].ResultCode);
                            statuscode.Message = GetErrorMessage(writeResponse.WriteResults[Count].ResultCode);
                            Log.Error(string.Format("{0} item failed to write, Status code is {1}", item.Name, item.StatusCode));
                            // Unlike ReadItems, the first failing item stops the loop, so later
                            // items keep their old status codes.
                            break;
                        }

                        Count++;
                    }

                    queryResult.Response.StatusCode = statuscode;
                    queryResult.IsCompleted = true;
                }
            });

            return queryResult;
        }

        /// <summary>
        /// datatype typecast
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Data type value dectected for the value</returns>
        private DataValue TypeCastDataType(ClientSideItem item)
        {
            DataValue dataValue = null;

            // Matching ignores case; "int" is tested before "uint" but "uint" does not start with
            // "int", so both branches are reachable. A value that does not parse as its type gives
            // no data value, so the device rejects the write instead of storing zero or false.
            if (item.DataType != null)
            {
                // If the item type is date
                if (item.DataType.ToLower().Equals("date"))
                {
                    DateTime dateTime;
                    if (DateTime.TryParse(item.Value.ToString(), out dateTime))
                        dataValue = new DateTimeValue(dateTime);
                }
                else if (item.DataType.ToLower().Equals("time"))
                {
                    TimeSpan timeSpan;
                    if (TimeSpan.TryParse(item.Value.ToString(), out timeSpan))
                        dataValue = new TimeSpanValue(timeSpan);
                }
                else if (item.DataType.ToLower().Equals("float"))
                {
                    float f;
                    if (float.TryParse(item.Value.ToString(), out f))
                        dataValue = new FloatValue(f);
                }
                else if (item.DataType.ToLowerInvariant().StartsWith("int"))
                {
                    int i;
                    // Types such as "int8" or "int32" all land here as a 32-bit int.
                    if (int.TryParse(item.Value.ToString(), out i))
                        dataValue = new IntValue(i);
                }
                else if (item.DataType.ToLowerInvariant().StartsWith("uint"))
                {
                    uint ui;
                    if (uint.TryParse(item.Value.ToString(), out ui))
                        dataValue = new UIntValue(ui);
                }
                else if (item.DataType.ToLower().StartsWith("bool"))
                {
                    bool b;
                    if (bool.TryParse(item.Value.ToString(), out b))
                        dataValue = new BooleanValue(b);
                }
            }
            else
            {
                //Parameter on Xmtr for some methods don't have data types, so treating them as UnInt
                uint ui;
                // A null Value throws here, as it does in every branch that calls ToString.
                if (uint.TryParse(item.Value.ToString(), out ui))
                    dataValue = new UIntValue(ui);
            }

            return dataValue;
        }

        #region ChannelMaster methods

        /// <summary>
        /// Called when channel is shutting down.
        /// </summary>
        public override void Shutdown()
        {
            // The worker loop is stopped before the object is disposed so it does not pick up
            // another request.
            base.Stop();
            this.Dispose(true);
        }

        /// <summary>
        /// Executes the query asynchronous
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>IAsyncResult</returns>
        /// <exception cref="System.ArgumentException">Checksum failed;query.Data</exception>
        public override IAsyncResult ExecuteQuery(IChannelQuery query)
        {
            Guard.ArgumentNotNull(query, "query");
            Guard.ArgumentNotNull(query.Data, "query.Data");

            //Preprocess the request, update device address, etc.
            //before continuing
            PreProcessRequest(query);

            //Validate the request, to prevent any costly calls to the
            //device when there is an obvious issue
            if (!IsValidRequest(query))
            {
                Log.Error("Invalid HartIP request.");
                // The request is refused before queuing, so no device call is made for it.
                throw new ArgumentException("Checksum failed", "query.Data");
            }


            AsyncQueryResult queryResult = new AsyncQueryResult();
            // The result is stored on the query so the caller and the worker share one object; Run
            // later replaces query.AsyncResult with its own result.
            query.AsyncResult = queryResult;

            //Add the request to the base for processing, the result can
            //use the same AsyncObject returned to the caller to
            //process the result later.
            base.AddRequest(query);

            return queryResult;
        }

        /// <summary>
        /// Inheritors override this method to perform their own processing
        /// </summary>
        protected override void Run()
        {
            // Run exits without looping when there is no device access, so queued requests are
            // never processed.
            if (_DeviceAccess == null)
            {
                //in the rare case someone destroys the channel, while we are initializing
                return;
            }

            //Loop until we are told to stop
            while (!_StopMaster)
            {
                //Get next item
                CurrentRequest = GetNextRequest();

                if (CurrentRequest != null)
                {
                    // Requests whose data is not ClientChannelData are taken from the queue and
                    // dropped without a response.
                    if (CurrentRequest.Data is ClientChannelData)
                    {
                        ClientChannelData clientChannelData = CurrentRequest.Data as ClientChannelData;

                        if (clientChannelData.AccessType == AccessType.Read)
                        {
                            //Read Items from FDI Channel
                            CurrentRequest.AsyncResult = ReadItems(clientChannelData.ClientGroup);
                        }
                        else if (clientChannelData.AccessType == AccessType.Write)
                        {
                            //Write Items from FDI Channel
                            CurrentRequest.AsyncResult = WriteItems(clientChannelData.ClientGroup);
                        }
                        else
                        {
                            // Any access type other than Read or Write is treated as a raw frame
                            // transfer.
                            CurrentRequest.AsyncResult = ReadDataBytes(clientChannelData.HartFrame);
                        }
                    }
                }
                else
                {
                    // The short sleep keeps an empty queue from spinning the CPU.
                    Thread.Sleep(5); //Sleep a bit
                }
            }
        }

        #endregion ChannelMaster methods

        #region ProcessData methods

        /// <summary>
        /// Process the response data before returning to caller
        /// </summary>
        /// <param name="response">The response that will be modified.</param>
        /// <param name="queryData">The query data.</param>
        /// <returns>Processed byte array</returns>
        private byte[] ProcessResponseData(byte[] response, byte[] queryData)
        {
            Guard.ArgumentNotNull(response, "response");
            Guard.ArgumentNotNull(queryData, "queryData");

            //Get the actual data
            byte[] actualData = new byte[response.Length - 2];
            // The first two bytes of the response are dropped; a response shorter than two bytes
            // throws here.
            Buffer.BlockCopy(response, 2, actualData, 0, actualData.Length);

            byte[] responseData = null;
            if (actualData != null)
            {
                byte[] responseHeaderData;
                if (queryData != null)
                {
                    //Get the header data, but its not always needed, so check
                    responseHeaderData = new byte[queryData.Length >= 14 ? 8 : 4];
                    Buffer.BlockCopy(queryData, 5, responseHeaderData, 0, responseHeaderData.Length - 1); //always 1 byte
                    // Only the low 8 bits of the data length fit, so lengths above 255 wrap.
                    responseHeaderData[responseHeaderData.Length - 1] = (byte)(actualData.Length); // the last byte is the length

                    //Create the data array
                    responseData = new byte[actualData.Length + responseHeaderData.Length + 1]; //extra byte for checksum

                    //Copy bytes into the combined buffer (response data and special data)
                    System.Buffer.BlockCopy(responseHeaderData, 0, responseData, 0, responseHeaderData.Length);
                    System.Buffer.BlockCopy(actualData, 0, responseData, responseHeaderData.Length, actualData.Length);
                }
                else
                {
                    //Create the data array, this one does not have a response data byte
                    responseData = new byte[actualData.Length + 1]; //extra byte for checksum
                    Buffer.BlockCopy(actualData, 0, responseData, 0, actualData.Length);
                }

                //Add the checksum
                int checksum = 0;
                // The checksum is the XOR of every byte before it, for example bytes 0x02, 0x80,
                // 0x00 give 0x82.
                for (int i = 0; i < responseData.Length - 1; i++)
                {
                    checksum ^= responseData[i];
                }

                responseData[responseData.Length - 1] = (byte)checksum;
            }

            return responseData;
        }

        #endregion

        #region IChannelMaster methods

        /// <summary>
        /// Executes the query block (synchronous) method. This works by calling the scan counter func except that it calls it repeatedly
        /// until the response is received, an exception occurs or 5 minutes pass. The caller is blocked while the result is being read.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>
        /// IChannelResponse
        /// </returns>
        public override IChannelResponse ExecuteQuerySync(IChannelQuery query)
        {
            if (_DeviceAccess == null)
            {
                Log.Debug("DeviceAccess null");
                return new ChannelResponse() { StatusCode = (StatusCode)ChannelMasterFatalError };
            }

            if (query == null)
            {
                Log.Debug("ExecuteQuerySync Query is null");
                System.Diagnostics.Debug.Assert(false, "query is null"); //occurs in debug mode,
                return new ChannelResponse() { StatusCode = (StatusCode)ChannelMasterFatalError };
            }

            // ExecuteQuery assigns query.AsyncResult, and Run later replaces it with the result it
            // completes, so the wait loop polls query.AsyncResult and its response is returned.
            ExecuteQuery(query);

            //Define our timer, that will control how long we will wait for
            //the response
            HiPerfTimer hipTimer = new HiPerfTimer();
            // After 300000 ms the wait ends with an error logged and the result is returned as it
            // is; one still not completed has no status code, which the callers treat as failed.
            hipTimer.Start(300000);//5 minute

            MSG msgApi;
            msgApi = new MSG();
            try
            {
                // Pumping window messages while waiting keeps the UI thread responsive, since the
                // caller is blocked here.
                while (!query.AsyncResult.IsCompleted && !_StopMaster)
                {
                    //PM_REMOVE - messages are removed from the queue after processing by PeekMessage
                    while (PeekMessage(ref msgApi,0,0,0, PeekMessageOption.PM_REMOVE))
                    {
                        TranslateMessage(ref msgApi);
                        DispatchMessage(ref msgApi);
                        if (query.AsyncResult.IsCompleted || _StopMaster || hipTimer.IsExpired)
                            break;
                    }

                    if (hipTimer.IsExpired)
                    {
                        Log.Error("Timer expired while waiting, response delayed error!");
                        break;
                    }

                    // This sleep runs whenever the queue is empty so polling does not use a full
                    // core.
                    Thread.Sleep(2); //Do not want to thrash the CPU so sleep a bit between messages  
                }
            }
            catch (Exception ex)
            {
                Log.Error("ExecuteQuerySync:: Exception occured while reading from FDI " , ex);
                return new ChannelResponse() { StatusCode = (StatusCode)ChannelMasterFatalError };
            }

            return ((AsyncQueryResult)query.AsyncResult).Response;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PeekMessage(ref MSG lpMsg,
        int hwnd, int wMsgFilterMin, int wMsgFilterMax, PeekMessageOption wRemoveMsg);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool TranslateMessage(ref MSG lpMsg);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int DispatchMessage(ref MSG lpMsg);

        /// <summary>
        /// Reads the data bytes, this is an extension of the method to write to the device
        /// </summary>
        /// <param name="hartFrame">The hart frame.</param>
        /// <returns>FDIAsyncQueryResult IAsyncResult</returns>
        public IAsyncResult ReadDataBytes(HartFrame hartFrame)
        {
            Guard.ArgumentNotNull(hartFrame, "hartFrame");

            StatusCode statusCode = StatusCode.Bad;

            // create a blank query that will be returned to the client
            FDIAsyncQueryResult queryResult = new FDIAsyncQueryResult();

            try
            {
                // The lambda runs later; an exception thrown while starting the transfer completes
                // the result as Bad.
                new FDIWriteHelper(_DeviceAccess).StartTransfer(hartFrame, (TransferResponse writeResponse) =>
                {
                Response response = writeResponse;
                if (response.Exception != null)
                {
                    statusCode = StatusCode.Bad;
                        queryResult.Response.Data = null;
                        queryResult.Response.StatusCode = statusCode;
                        queryResult.IsCompleted = true;
                        Log.Debug("Exception occurred ReadDataBytes " + response.Exception.Message);
                    }
                    else
                    {
                        statusCode = StatusCode.Good;
                        // The reply is decoded from the transfer XML; see GetData.
                        queryResult.Response.Data = GetData(writeResponse.TransferData);
                        queryResult.Response.StatusCode = statusCode;
                        queryResult.IsCompleted = true;
                    }
                });
            }
            catch (Exception ex)
            {
                Log.Debug("ReadDataBytes:: Exception occurred", ex);
                queryResult.Response.StatusCode = StatusCode.Bad;
                queryResult.IsCompleted = true;
            }

            return queryResult;
        }

        /// <summary>
        /// Gets the transferred data delegate.
        /// </summary>
        /// <param name="transferData">The transfer data.</param>
        /// <returns>return byte data</returns>
        private byte[] GetData(string transferData)
        {
            string replyData = string.Empty;
            using (StringReader stringReader = new StringReader(transferData))
            {
                using (XmlTextReader reader = new XmlTextReader(stringReader))
                {
                    // DTDs are ignored and no resolver is set, so the reply text is parsed without
                    // fetching external entities.
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        switch (reader.Name)
                        {
                            case "TransferResultData":
                                // ReadFrom moves the reader past the element, and a later element
                                // of the same name overwrites the earlier reply.
                                XElement transferResult = XNode.ReadFrom(reader) as XElement;
                                if (transferResult != null && transferResult.Attribute("REPLY") != null)
                                {
                                    replyData = transferResult.Attribute("REPLY").Value;
                                }

                                break;
                        }
                    }
                }
            }

            // REPLY is read as hex pairs, for example "0A1F" gives bytes 0x0A, 0x1F; an odd length
            // throws on the last Substring, and a missing reply gives null.
            return !string.IsNullOrEmpty(replyData) ? Enumerable
                                                          .Range(0, replyData.Length)
                                                          .Where(x => x % 2 == 0)
                                                          .Select(x => Convert.ToByte(replyData.Substring(x, 2), 16))
                                                          .ToArray() : null;
        }

        /// <summary>
        /// Gets the error message from numeric code
        /// </summary>
        /// <param name="statusCode">The status code.</param>
        /// <returns>Error message</returns>
        private string GetErrorMessage(Fdi.DeviceAccess.StatusCode statusCode)
        {
            string errorMessage = string.Empty;
            Fdi.DeviceAccess.StatusCode errorStatus;
            UInt32 Code = (UInt32)statusCode;
            // Parsing the number string back into the enum gives the member name when the code is
            // defined, otherwise a generic text with the number.
            bool isConverted = Enum.TryParse(Code.ToString(), out errorStatus);
            if (!isConverted)
            {
                return "Error occured" + " - " + Code.ToString();
            }

            return errorStatus.ToString();
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <param name="statusCode">The status code.</param>
        /// <returns>Error code</returns>
        private int GetErrorCode(Fdi.DeviceAccess.StatusCode statusCode)
        {
            UInt32 Code = (UInt32)statusCode;
            // Codes above int.MaxValue become negative after this cast.
            return (int)Code;
        }

        #endregion IChannelMaster methods
    }
}
