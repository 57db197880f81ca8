using System;
using System.Linq;

using SOLRELIO.Configuration;
using SOLRELIO.Data;
using SOLRELIO.Core;
using SOLRELIO.Common;

using SOLRELIO.Network;
using SOLRELIO.Util;
using HartCmd = SOLRELIO.FDI;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// This is an abstract class implementation of the Command
    /// class. The HartCommand is simply the implementaion of
    /// Universal commands for a HART device, but has not enough information to execute
    /// a command on device.
    /// This calls inherits some of the fundametal Core.Command properties and methods
    /// </summary>
    public abstract class HartCommand : Command
    {
        #region private member fields 
        /// <summary>
        /// holds the maximum time out used while excuting a single Hartcommand
        /// </summary>
        private const int _TransactionTimeOut = 720000;

        /// <summary>
        /// This member fields are protected,derived class can access the attribute
        /// </summary>
        protected ConfigurationElement _CommandStatus;

        /// <summary>
        /// This member fields are protected,derived class can access the attribute
        /// </summary>
        protected HartCommandDefinition _CommandDefinition;

        /// <summary>
        /// This member fields are protected,derived class can access the attribute
        /// </summary>
        protected UInt16 _CommandNumber;

        /// <summary>
        /// The command owns this configuration and the other fields below: Dispose releases every
        /// one of them, so they must not be shared with objects that outlive the command.
        /// </summary>
        protected DDConfiguration _Configuration = null;

        protected IChannel _Channel = null;
        protected FDIDataSource _HartDataSource = null;
        /// <summary>
        /// Only a reference is kept here; Dispose drops it without disposing it.
        /// </summary>
        protected OperationContext _Context = null;

        #endregion

        #region abstract methods 

        /// <summary>
        /// Get stateless data for hart access.  Pvt is in engineering
        /// units.
        /// </summary>
        /// <param name="context">Context in which this call was made</param>
        /// <param name="results">Return collection of QualifiedValues</param>
        /// <param name="diagnosticInfo">Return collection of diagnostic info</param>
        /// <returns>Returns a good, bad or uncertain result code</returns>
        public abstract StatusCode Write(
                SOLRELIO.Common.OperationContext context,
                SOLRELIO.Data.ItemValueCollection itemsToWrite,
                out SOLRELIO.Data.ItemResultCollection results,
                out DiagnosticInfoCollection diagnosticInfo);

        public abstract StatusCode Read (
                        OperationContext context, 
                        ItemCollection itemsToRead, 
                        out ItemValueResultCollection values, 
                        out DiagnosticInfoCollection diagnosticInfo);

        #endregion

        #region properties 

        /// <summary>
        /// property to access _CommandNumber variable
        /// </summary>
        public UInt16 CommandNumber
        {
            get { return _CommandNumber; }
            set { _CommandNumber = value; }
        }

        #endregion

        #region constructor 

        /// <summary>
        /// Constructor with parameters data source, command definition, configuration and channel information
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="commandDefinition"></param>
        /// <param name="config"></param>
        /// <param name="channel"></param>
        public HartCommand(
                    IDataSource dataSource,
            HartCommandDefinition commandDefinition,
                    DDConfiguration config,
                    IChannel channel)
        {
            _Channel = channel;
            _Requests = new RequestParameterCollection();
            _Responses = new ResponseParameterCollection();
            _Configuration = config;
            _HartDataSource = dataSource as FDIDataSource;
            _CommandDefinition = commandDefinition;
        }

        #endregion

        #region initialize

        /// <summary>
        /// reads the command number from the command definition
        /// </summary>
        /// <returns>false if the definition is missing or the number can not be parsed</returns>
        public override bool Initialize()
        {
            // Fails when there is no definition. The number is parsed from the string form of
            // Number, so a value outside 0..65535 also fails.
            bool retVal = false;
            if (null == _CommandDefinition)
            {
                Log.Error("HartCommand::Initialize:Command Definition is null, failed to initialize");
                return retVal;
            }
            retVal = UInt16.TryParse(_CommandDefinition.Number.ToString(), out _CommandNumber);
            if (false == retVal)
            {
                Log.Error("HartCommand::Initialize:Unable to parse the command number, returning false");
            }
            return retVal;
        }

        #endregion

        #region dispose

        /// <summary>
        /// Release order does not matter here, because each member is disposed and then set to null
        /// on its own, which also makes a second Dispose call do nothing.
        /// </summary>
        public override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
               if(null != _Configuration )
               {
                    _Configuration.Dispose();
                    _Configuration=null;
               }
               if(null != _CommandStatus )
               {
                    _CommandStatus.Dispose();
                    _CommandStatus=null;
               }
                if (null != _Channel)
                {
                    _Channel.Dispose();
                    _Channel = null;
                }
                if (null != _CommandDefinition)
                {
                    _CommandDefinition.Dispose();
                    _CommandDefinition = null;
                }
                if (null != _HartDataSource)
                {
                    _HartDataSource.Dispose();
                    _HartDataSource = null;
                }
                if (null != _Context)
                {
                    _Context = null;
                }
            }
            base.Dispose(isDisposable);
        }

        #endregion 

        #region public methods 



        /// <summary>
        /// Method used to set command number and data to be transmitted by
        /// passing it to the devics driver and then receives the corresponding
        /// response. The logic behind this method is to establish a connection to communication
        /// interface, pack/frame the command (if there is any modification needed)
        /// create a device/hart driver query based on the command previosly unpacked and
        /// wait for the response and then receive the packed response packet and unpack them
        /// and put into the result collection 
        /// </summary>
        /// <returns></returns>
        public SOLRELIO.Common.StatusCode ExecuteCommand()
        {
            // Stays Bad unless a channel response with a status code arrives.
            SOLRELIO.Common.StatusCode retVal = SOLRELIO.Common.StatusCode.Bad;
            HartFrame hartFrame= Pack();
            // move the pack request to driver 
            HartCmd.ClientChannelData clientQuery = new HartCmd.ClientChannelData();
            clientQuery.HartFrame = hartFrame;
            // Sent as a raw exchange: the channel carries the frame as it is, and the reply comes
            // back as bytes for Unpack.
            clientQuery.AccessType = HartCmd.AccessType.RawRead;
            ChannelQuery query = new ChannelQuery();
            query.Data = clientQuery;
            // A new ChannelQuery has no context yet, so a default one with priority 1 is attached
            // before the query is sent.
            if (null == query.Context)
            {
                query.Context = new OperationContext();
                query.Context.Priority = 1;
            }
            // Runs synchronously; the reply is read from query.AsyncResult once this call returns.
            _Channel.ExecuteQuerySync(query); 
            FDIAsyncQueryResult result = query.AsyncResult as FDIAsyncQueryResult;
            if (null == result || null == result.Response || null == result.Response.StatusCode)
            {
                // A missing result, response or status sets communication status 1 and returns
                // Bad.
                _HartDataSource.SetCommunicationStatus(1);
                return retVal;
            }           
            retVal = new StatusCode(result.Response.StatusCode.Code, result.Response.StatusCode.Message);
            // This code is treated as a communication failure: status 1 is set and Unpack is
            // skipped.
            if (retVal == 5101u)
            {
                _HartDataSource.SetCommunicationStatus(1);
                return retVal; 
            }
            // A reply that cannot be unpacked still counts as communication (status 0), but the
            // call returns Bad.
            if (null == result.Response.Data || false == Unpack(result.Response.Data)) // assign the unpacked data 
            {
                retVal.Message = "Failed to Unpack the data";
                retVal.Code = StatusCode.Bad.Code;
            }
            _HartDataSource.SetCommunicationStatus(0);

            return retVal;
        }

        #endregion 

        #region protected methods 

        /// <summary>
        /// private method to unpack the response bytes received from hart device
        /// and assign to the hart command response parameters
        /// </summary>
        /// <param name="dataBuffer"></param>
        /// <returns></returns>
        protected virtual bool Unpack(byte[] dataBuffer)
        {
            if (null == Responses || null == dataBuffer)
            {
                Log.Error("HartCommand :: Unpack : Unable to unpack the data buffer. Response is Null.");
                return false;
            }

            byte[] data = null;
            // Command numbers above 255 are extended commands, and their reply starts with two
            // extra bytes that are not part of the parameter data. A buffer shorter than 2 bytes
            // makes the array length negative and throws.
            if (_CommandNumber > 255)
            {
                // remove the first two bytes for extend commands 
                data = new byte[dataBuffer.Length - 2];
                 Array.Copy(dataBuffer, 2, data, 0, data.Length);
            }
            else
            {
                data = dataBuffer;
            }
            
            foreach (Parameter responseParam in Responses )
            {
                if(null == responseParam)
                {
                    continue;
                }
                // Each parameter is cut from the data at its own Position and Length, so
                // parameters can come in any order in Responses. For example, Position 3 and
                // Length 4 takes bytes 3 to 6.
                byte[] subResponse = new byte[responseParam.Length];

                // A short reply stops the whole unpack. Parameters already unpacked keep their new
                // values.
                if (data.Length < responseParam.Length + responseParam.Position)
                {
                    return false;
                }
                try
                {
                    Array.Copy(data, responseParam.Position, subResponse, 0, responseParam.Length);
                    responseParam.Unpack(subResponse);
                }
                catch (Exception e)
                {
                    Log.Fatal(string.Format("HartCommand::Unpack:Exception thrown while unpacking the response data for the parameter {0} of command number {1}", responseParam.Name, _CommandNumber), e);    
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// used to verify the validity of hart response
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        protected bool IsResponseStatusGood(byte response)
        {
            Guard.ArgumentNotNull(response, "response");
            bool retVal = false; 
            // An invalid-selection reply is accepted in the same way as no error.
            if (CommErrorCode.ERR_NONE == response || CommErrorCode.ERR_INVALID_SELECTION == response)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// caluculates the total length for packing the commands based on the request data. 
        /// if there are no parameters in request then request length will be zero
        /// </summary>
        /// <returns></returns>
        protected virtual HartFrame Pack()
        {
            HartFrame frame = new HartFrame();

            if (null == Requests)
            {
                Log.Error("HartCommand :: Pack : Failed to pack data. Hart Request is Null");
                return frame;
            }

            int totalLength = 0; 
            // Parameters that share a Position are bit fields inside one byte range, so the length
            // counts only the first of them. Sizes 1, 2 (twice at the same Position) and 1 give 4
            // bytes, not 6.
            int previous = -1 ; // Handles the bit operation for values after decimal point 
            foreach(Parameter element in Requests)
            {
                 Parameter param = (Parameter)element;
                // This only compares with the previous parameter, so parameters that share a
                // position must come one after another.
                if(param.Position == previous) // Two parameters with same position will have bit operation.
                {
                    continue;
                }
                totalLength = totalLength + param.Length;
                previous =  (int)param.Position;
            }
            
            int counter = 0;
            // The copy loop below skips the same parameters, so it fills exactly these bytes.
            frame.Data = new byte[totalLength];
            frame.Command = _CommandNumber;
            previous = -1;
            foreach (SOLRELIO.Core.IParameter param in Requests)
            {
                Parameter p = (Parameter)param;
                if(null == p || p.Position == previous)
                {
                    continue;
                }
                previous = p.Position;
                byte[] dataBytes = p.Pack();
                Array.Copy(dataBytes, 0, frame.Data, counter, p.Length);
                counter += p.Length;
            }
            return frame;
        }
        /// <summary>
        /// Returns an empty collection when there is no transaction or Request element, and null
        /// when any child is not a HART parameter definition. Callers must tell these two cases
        /// apart.
        /// </summary>
        protected RequestParameterCollection GetRequestParameters(ConfigurationElement transaction)
        {
            RequestParameterCollection hartRequest = new RequestParameterCollection();

            if (null == transaction)
            {
                Log.Error("HartCommand::GetRequestParameters: Failed to get request parameters , Transaction is Null");
                return hartRequest;
            }
            
            IConfigurationElement element = transaction.GetElement("Request");
            if (null == element)
            {
                Log.Debug("HartCommand::GetRequestParameters:Failed to get request parameters, request tag is not part of transaction.");
                return hartRequest;
            }

            ConfigurationElement requestDefinition = transaction.GetElement("Request") as ConfigurationElement;
            if (null == requestDefinition)
            {
                Log.Debug(string.Format("HartCommand::GetRequestParameters: Failed to get Request parameters for transaction {0} , Request tag is Null", transaction.Name));
                return hartRequest;
            }

            foreach (ConfigurationElement parameter in requestDefinition.Children)
            {
                if (null == parameter)
                {
                    continue;
                }
                
                HartParamDefinition param = parameter as HartParamDefinition;
                if (null == param)
                {
                    Log.Error(string.Format("HartCommand::GetRequestParameters:Parameter definition {0} is not hart parameter definition.", parameter.Name));
                    // One bad definition cancels the whole request, so a command is never sent
                    // with only some of its parameters.
                    hartRequest.Clear();
                    hartRequest = null; 
                    break;
                }

                // Value, group and position come from the definition and act as defaults that the
                // caller may replace.
                Parameter request = new Parameter(param.Name, param.DataType, param.Length) { Value = param.Value, Group = param.Group, Position = param.Position };
                hartRequest.Add(request);
            }

            return hartRequest;
        }

        /// <summary>
        /// Works like GetRequestParameters for the Reply element: an empty collection when the
        /// element is missing, null when a child has the wrong type.
        /// </summary>
        protected ResponseParameterCollection GetReplyParameters(ConfigurationElement transaction)
        {
            ResponseParameterCollection hartResponse = new ResponseParameterCollection();
            
            if (null == transaction)
            {
                Log.Error("HartCommand::GetReplyParameters:Failed to get reply parameters , Transaction Element is Null");
                return hartResponse;
            }
           
            IConfigurationElement element = transaction.GetElement("Reply");
            if (null == element)
            {
                 Log.Error(string.Format("HartCommand::GetRequestParameters:Failed to get Reply parameters, reply tag is not part of transaction {0}.", transaction.Name));   
                 return hartResponse;
            }

            ConfigurationElement replyDefinition = element as ConfigurationElement;            
            if (null == replyDefinition )
            {
                Log.Error(string.Format("HartCommand::GetReplyParameters: Failed to get Reply parameters for transaction {0}, Reply tag is Null", transaction.Name));   
                return hartResponse;
            }

            foreach (ConfigurationElement parameter in replyDefinition.Children)
            {
                if (null == parameter)
                {
                    continue;
                }
                HartParamDefinition param = parameter as HartParamDefinition;
                if (null == param)
                {
                    Log.Error(string.Format("HartCommand::GetReplyParameters:Parameter definition {0} is not hart parameter definition.", parameter.Name));
                    hartResponse.Clear();
                    hartResponse = null;
                    break;
                }
                Parameter hartParam = new Parameter(param.Name, param.DataType, param.Length) { Value = param.Value, Group = param.Group, Position = param.Position };
                hartResponse.Add(hartParam);
            }

            return hartResponse;
        }

        /// <summary>
        /// Keeps only the children that have a Request or a Reply element; other children of the
        /// command definition are skipped.
        /// </summary>
        protected ConfigurationElementCollection GetTransactionCollection()
        {
            ConfigurationElementCollection transactionCol = new ConfigurationElementCollection();
            if (null == _CommandDefinition)
            {
                Log.Error("HartCommand :: GetTransactionCollection : Failed to get transaction collection. Hart Command tag is Null");
                return transactionCol;
            }

            foreach (IConfigurationElement transactionElement in _CommandDefinition.Children)
            {
                if (null == transactionElement)
                {
                    continue;
                }

                ConfigurationElement transaction = transactionElement as ConfigurationElement;
                if (null == transaction)
                {
                    Log.Error(string.Format("HartCommand::GetTransactionCollection: Failed to typecast transaction element {0} to configuration element definition , transactionElement defintion is Null", transactionElement.Name));
                    continue;
                }
                if (false == transaction.ContainsElement("Reply") && false == transaction.ContainsElement("Request"))
                {
                    continue;
                }
                
                transactionCol.Add(transaction);
            }
           
            return transactionCol;
        }

        #endregion 

        #region private methods 

        /// <summary>
        /// Looks up the request parameter that is named by param.ProcessItemName and copies its
        /// value into param.
        /// </summary>
        private Byte PackProcessItemValues(Parameter param)
        {
            byte retVal = 0;
            IParameter reqParam = _Requests.Where(P => P.Name.Equals(param.ProcessItemName)).FirstOrDefault();
            if (null != reqParam)
            {
                param.ProcessItemValue = reqParam.Value;
            }
           
            param.Pack();

            if (null == param.ProcessItemValue)
            {
                Log.Debug(string.Format("HartCommand::Write:Unable to pack the data, processItemvalue is null for the parameter {0}", param.Name));
                return retVal;
            }
            // A value that cannot be parsed as a byte gives 0, and the value is still written back
            // to the request.
            bool parsedValue = Byte.TryParse(param.ProcessItemValue.ToString(), out retVal);
            if (false == parsedValue)
            {
                Log.Debug(string.Format("HartCommand::Write:Failed to parse the processItemvalue for the parameter {0}", param.Name));  
            }

            reqParam.Value = param.ProcessItemValue;
            return retVal;
        }

        #endregion
    }
}
