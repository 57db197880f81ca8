using System;
using System.Collections.Generic;
using System.Linq;
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Core;
using SOLRELIO.Util;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// Loads HART command and DD item definitions from the configuration XML into lookup tables
    /// used to map UI items to read and write commands.
    /// </summary>
    public class DDConfiguration : SOLRELIO.Configuration.Configuration
    {
        private FDIDataSource _DataSource;

        public string ConfigurationPath { get; set; }

        /// <summary>
        /// Gets and sets the Command Dictionary
        /// </summary>
        /// <value>
        /// The Command Dictionary
        /// </value>
        public DDItemCollection DDItemCollection
        {
            get
            { return _DDItemCollection; }
            set { _DDItemCollection = value; }
        }

        /// <summary>
        /// Gets and sets the DD Index item Collection
        /// </summary>
        /// <value>
        /// The Command Dictionary
        /// </value>
        public DDIndexItemCollection DDIndexItemCollection
        {
            get
            {
                return _DDIndexItemCollection;
            }

            set
            {
                _DDIndexItemCollection = value;
            }
        }

        private CommandDictionary _ReadCommandDictionary = new CommandDictionary();
        private CommandDictionary _WriteCommandDictionary = new CommandDictionary();
        private ParameterCollection _ReadParamCmdMap = new ParameterCollection();
        private ParameterCollection _WriteParamCmdMap = new ParameterCollection();
        private Dictionary<string, HartCommandDefinition> _CommandTagCollection = new Dictionary<string, HartCommandDefinition>();
        private DDItemCollection _DDItemCollection = new DDItemCollection();
        private DDIndexItemCollection _DDIndexItemCollection = new DDIndexItemCollection();

        public DDConfiguration(FDIDataSource dataSource)
        {
            _DataSource = dataSource;
        }
       public override void Initialize()
        {
            // The include directory must be registered before Load so that included device files
            // can be resolved.
            _IncludeDirectoryCollection.Add(FDIApplication.GetAbsoultePath("\\Devices"));
            // Load has to run before both Initialize calls, because they read sections of the
            // loaded document.
            Load(ConfigurationPath);
            // DD items are read first; the HART command tables are built after them.
            InitializeDDVars();
            InitializeHartVars();
           
        }

       public void InitializeHartVars()
        {

             IConfigurationElement _CmdSection = this.GetElement("commandSection");
             // A missing or empty command section is only logged, which leaves every command table
             // empty.
             if (_CmdSection == null || _CmdSection.Children.Count == 0)
             {
                 Log.Error("HartConfiguration::Initialize: Command section is not defined in HART Configiuration Xml.");
             }
             else
             {

                 // Null children are skipped. Non-HART definitions are rejected inside
                 // AddCommandTag.
                 foreach (IConfigurationElement command in _CmdSection.Children as ConfigurationElementCollection)
                 {
                     if (command == null)
                         continue;

                     AddCommandTag(command);
                 }
             }
         }

       public void InitializeDDVars()
       {
           // If the section is missing or has another type, both item collections stay empty
           // without any log entry.
           if (this.GetElement("DDItemSection") is Section)
           {
               Section section = this.GetElement("DDItemSection") as Section;

               // Every DD item is put in the general collection. Index items are also put in the
               // index collection, so they appear in both.
               foreach (DDItemDefinition command in section.Children as ConfigurationElementCollection)
               {
                   if (command != null)
                   {
                       _DDItemCollection.Add(command);
                   }

                   if (command as DDIndexItemDefinition != null)          // Adding Index Items to the Index Item list
                   {
                       _DDIndexItemCollection.Add(command as DDIndexItemDefinition);
                   }
               }
           }
       }

       /// <summary>
       /// Returns a Boolean which specifies whether an item is an Index item
       /// </summary>
       /// <param name="item">item</param>
       /// <returns>Boolean</returns>
       public bool IsIndexItem(string item)
       {
           DDIndexItemDefinition I;
           // Null or empty input is rejected by the guard before the lookup runs.
           Guard.StringNotNullOrEmpty(item, "item");

             // Names are compared exactly and case-sensitively; duplicate names still count as one
             // match.
             I = this.DDIndexItemCollection.Where(i => i.Name == item).FirstOrDefault();
           if (I != null)
           {
               return true;
           }
           return false;
       }
       private void AddCommandTag(IConfigurationElement commandDefinition)
        {
            if (commandDefinition == null)
            {
                Log.Error("HartConfiguration::AddCommandTag:HART Command Definition is null");
                return;
            }

            if (!(commandDefinition is HartCommandDefinition))
            {
                Log.Error(string.Format("HartConfiguration::AddCommandTag:Definition {0} is not HartCommandDefinition type", commandDefinition.Name));
                return;
            }

            HartCommandDefinition codeDefinition = commandDefinition as HartCommandDefinition;

            // Each child holds either Request/Reply parameter sections or a list of status errors.
            foreach (ConfigurationElement item in codeDefinition.Children as ConfigurationElementCollection)
            {
                if (item == null)
                    continue;

                // A request section feeds the write tables and a reply section feeds the read
                // tables. One child can feed both.
                if (item.ContainsElement("Request") || item.ContainsElement("Reply"))
                {
                    ConfigurationElement reqParamSection = item.GetElement("Request") as ConfigurationElement;
                    if (reqParamSection != null)
                    {
                        // Adds the command and its parameters, used for writing data during interactions with DD
                        AddWriteCommandToDictionary(reqParamSection.Children, codeDefinition);
                    }
                    ConfigurationElement replyParamSection = item.GetElement("Reply") as ConfigurationElement;
                    if (replyParamSection != null)
                    {
                        // Adds the command and its parameters, used for reading data during interactions with DD
                        AddReadCommandToDictionary(replyParamSection.Children, codeDefinition);
                    }
                }
                else
                {
                    foreach (ErrorDefinition reply in item.Children as ConfigurationElementCollection)
                    {
                        if (reply == null)
                            continue;

                        // Dictionary Add throws if the same status code appears twice for a
                        // command.
                        codeDefinition.CommandStatus.Add(reply.Code, reply);
                    }
                }
            }
            // Throws on a duplicate command name, so every command tag must be unique in the
            // configuration.
            _CommandTagCollection.Add(codeDefinition.Name, codeDefinition);
        }

        /// <summary>
        /// Method to add command and its parameters to the Read Command Dictionary
        /// </summary>
        /// <param name="elementCollection"> The element collection of params from the XML </param>
        /// <param name="commandDefintion"> The Hart such as command 0, command 38.</param>
        private void AddReadCommandToDictionary(ConfigurationElementCollection elementCollection, HartCommandDefinition commandDefintion)
        {
            List<IParameter> readParamCollection = new List<IParameter>();
            if ((elementCollection == null) || (commandDefintion == null))
            {
                Log.Error("HartConfiguration::AddReadCommandToDictionary:Argument elementCollection is null or commandDefintion is null, failed to add command to Dictionary");
                return;
            }

            foreach (ConfigurationElement reply in elementCollection)
            {
                if (reply == null)
                    continue;

                HartParamDefinition replyParam = reply as HartParamDefinition;
                if (replyParam == null)
                    continue;

                // A new Parameter object is built for every configured field, so parameters are
                // never shared between the read and write maps.
                Parameter param = new Parameter(replyParam.Name, replyParam.DataType, replyParam.Length);
                param.Value = replyParam.Value;
                param.Group = replyParam.Group;
                param.Position = replyParam.Position;
                readParamCollection.Add(param);
                // The map is keyed by the parameter object, so the same parameter name can map to
                // several commands.
                _ReadParamCmdMap.Add(param, commandDefintion.Name);
            }

            // ReadWrite commands still get their parameters in the read map but are never put in
            // the read dictionary. The name lookup depends on this to tell them apart.
            if (commandDefintion.Access != "ReadWrite")
            {
                // A later definition with the same command name replaces the earlier parameter
                // list.
                if (_ReadCommandDictionary.ContainsKey(commandDefintion.Name))
                {
                    //Modify value
                    _ReadCommandDictionary[commandDefintion.Name] = readParamCollection;
                }
                else
                {
                    _ReadCommandDictionary.Add(commandDefintion.Name, readParamCollection);
                }
            }

        }

        /// <summary>
        /// Method to add command and its parameters to the Write Command Dictionary
        /// </summary>
        /// <param name="elementCollection"> The element collection of params from the XML </param>
        /// <param name="commandDefintion"> The Hart such as command 0, command 38.</param>
        private void AddWriteCommandToDictionary(ConfigurationElementCollection elementCollection, HartCommandDefinition commandDefintion)
        {
            List<IParameter> writeParamCollection = new List<IParameter>();
            if ((elementCollection == null) || (commandDefintion == null))
            {
                Log.Error("HartConfiguration::AddWriteCommandToDictionary:Argument elementCollection is null or commandDefinition is null, failed to add command to Dictionary");
                return;
            }

            foreach (ConfigurationElement request in elementCollection)
            {
                if (request == null)
                    continue;

                HartParamDefinition requestParam = request as HartParamDefinition;
                if (requestParam == null)
                    continue;

                Parameter param = new Parameter(requestParam.Name, requestParam.DataType, requestParam.Length);
                param.Value = requestParam.Value;
                param.Group = requestParam.Group;
                param.Position = requestParam.Position;
                writeParamCollection.Add(param);
                _WriteParamCmdMap.Add(param, commandDefintion.Name);
            }
            // A repeated command name replaces the earlier write parameter list instead of
            // throwing.
            if (_WriteCommandDictionary.ContainsKey(commandDefintion.Name))
            {
                //Modify value
                _WriteCommandDictionary[commandDefintion.Name] = writeParamCollection;
            }
            else
            {
                _WriteCommandDictionary.Add(commandDefintion.Name, writeParamCollection);
            }

        }

        /// <summary>
        /// Method to find figure out the CommanType i.e. the actual class that we need to instantiate via reflection
        /// for this command.
        /// </summary>
        /// <param name="commandTypeName"> The attribute in the Configuration that defines the type </param>
        /// <returns>The type to be used in the Activator.CreateInstance, null if we cannot find the type.</returns>
        private Type GetCommandType(string commandTypeName)
        {
            Type commandType = null;
            Section _TypeSection = this.GetSection("typeSection");
            if (_TypeSection == null)
            {
                Log.Error(string.Format("HartConfiguration::GetCommandType:Failed to get CommandType, unable to retain type for command {0}", commandTypeName));
                return commandType;
            }
            // The type name from the command definition is a key into typeSection; the type that
            // element names is then loaded.
            if (_TypeSection.ContainsElement(commandTypeName))
            {
                TypeDefinition typedefElement = _TypeSection.GetElement(commandTypeName) as TypeDefinition;

                if (typedefElement == null || typedefElement.Type == null)
                {
                    Log.Error(string.Format("HartConfiguration::GetCommandType:Failed to get CommandType, typeDefintion is empty for command {0}", commandTypeName));
                    return commandType;
                }

                commandType = TypeLoader.LoadType(typedefElement.Type);
            }
            else
            {
                Log.Error(string.Format("HartConfiguration::GetCommandType:Typesections doesn't have the command type : {0} ", commandTypeName));
            }
            // Returns null whenever the type cannot be resolved; every failure path is logged.
            return commandType;
        }

        public HartCommand GetCommandByName(string commandName)
        {
            HartCommand command = null;
            if (_CommandTagCollection.ContainsKey(commandName))
            {
                HartCommandDefinition codeDefinition = _CommandTagCollection[commandName];
                if (string.IsNullOrEmpty(codeDefinition.Type))
                {
                    Log.Error(string.Format("HartConfiguration::GetCommandByName:Command Type Value is not defined for the command {0}", commandName));
                    return command;
                }
                Type TypeOfCommand = GetCommandType(codeDefinition.Type);
                if (TypeOfCommand == null)
                {
                    Log.Error(string.Format("HartConfiguration::GetCommandByName: Command Type is null for command {0}", commandName));
                    return command;
                }
                try
                {
                    // The command type needs a public constructor that takes (data source,
                    // definition, this configuration, channel) in that order, or CreateInstance
                    // throws.
                    object obj = Activator.CreateInstance(TypeOfCommand, _DataSource, codeDefinition, this, _DataSource.Channel);

                    if (obj != null && obj is HartCommand)
                    {
                        command = obj as HartCommand;
                        bool success;
                        // A command that fails its own initialization is thrown away and null is
                        // returned.
                        success = command.Initialize();   //get parameters from code based on command type

                        if (success == false)
                        {
                            Log.Error(string.Format("HartConfiguration::GetCommandByName:Failed to initialize the command {0}", commandName));
                            return null;
                        }
                    }
                    else
                    {
                        Log.Error(string.Format("HartConfiguration::GetCommandByName:Created command instance of command {0} is not a HartCommmand", commandName));
                    }
                }
                catch (Exception ex)
                {
                    // Creation errors are logged and not rethrown; the method then returns
                    // whatever the command variable holds.
                    Log.Fatal(string.Format("HartConfiguration::GetCommandByName:Failed to create instance for Command {0}", commandName), ex);
                }

            }
            else
            {
                Log.Error(string.Format("HartConfiguration::GetCommandByName:Command {0} is not defined or not available in CommanDictionary", commandName));
            }
            return command;
        }

        /// <summary>
        /// Method to return the Command Name to read from the itemName of the label/editbox etc. If the command that it needs 
        /// to fetch is not in the readDictionary (this Dictionary holds commands which are not WriteOnly and are to be read from the DD)
        /// we simply return an empty string. Next time we need not read it from the DD since it keeps them stored in the Channel.
        /// </summary>
        /// <param name="itemName"> It is the name of the read-only control like EditBox,Label etc in the UIP of the DTM which contains the value that the DTM
        /// must read from the underlying physical device.
        /// </param>
        /// <returns> The Name of the command which will be read into the Channel using ReadDD </returns>
        public string GetReadCommandNameForItem(string itemName)
        {
            string commandName = string.Empty;

            // The scan runs through every read parameter. It stops at the first match whose
            // command is in the read dictionary. If none qualifies, the last matching command name
            // is returned, which may be a ReadWrite command, and not an empty string.
            foreach (IParameter param in _ReadParamCmdMap.Keys)
            {
                if (param == null)
                    continue;

                // Name matching is exact and ordinal, and the map's key order decides which match
                // wins.
                if (param.Name.Equals(itemName))
                {
                    commandName = _ReadParamCmdMap[param];
                    if (_ReadCommandDictionary.ContainsKey(commandName))
                        break;
                }
            }
            return commandName;
        }

        /// <summary>
        /// Method to return the Command Name to read from the itemName of the label/editbox etc. If the command that it needs to fetch is not in the writeDictionary
        /// (this Dictionary holds commands which are not ReadOnly and are to be read from the DTM) we simply return an empty string. Next time we need
        /// not read it from the DTM since it keeps them stored in the Channel.
        /// </summary>
        /// <param name="itemName"> It is the name of the write-only control like EditBox,Label etc in the UIP of the DTM which contains the value that the DTM
        /// must read from the underlying physical device.
        /// </param>
        /// <returns> The Name of the command which will be read into the Channel using ReadDD </returns>
        public string GetWriteCommandNameForItem(string itemName)
        {
            string commandName = string.Empty;

            // Same scan as for reads: the first match found in the write dictionary wins;
            // otherwise the last name match, or empty if no name matched.
            foreach (IParameter param in _WriteParamCmdMap.Keys)
            {
                if (param == null)
                    continue;

                if (param.Name.Equals(itemName))
                {
                    commandName = _WriteParamCmdMap[param];
                    if (_WriteCommandDictionary.ContainsKey(commandName))
                        break;
                }
            }
            return commandName;
        }

        protected override void Dispose(bool disposing)
        {
            // The item collections are only nulled when they are non-empty, so empty ones stay
            // non-null after Dispose.
            if (_DDIndexItemCollection != null && _DDIndexItemCollection.Count > 0)
            {
                _DDIndexItemCollection.Clear();
                _DDIndexItemCollection = null;
            }
            if (_DDItemCollection != null && _DDItemCollection.Count > 0)
            {
                _DDItemCollection.Clear();
                _DDItemCollection = null;
            }
            if (_CommandTagCollection != null)
            {
                _CommandTagCollection.Clear();
                _CommandTagCollection = null;
            }

            if (_ReadParamCmdMap != null)
            {
                _ReadParamCmdMap.Dispose();
                _ReadParamCmdMap = null;
            }
            if (_WriteParamCmdMap != null)
            {
                _WriteParamCmdMap.Dispose();
                _WriteParamCmdMap = null;
            }
            if (_ReadCommandDictionary != null)
            {
                _ReadCommandDictionary.Dispose();
                _ReadCommandDictionary = null;
            }
            if (_WriteCommandDictionary != null)
            {
                _WriteCommandDictionary.Dispose();
                _WriteCommandDictionary = null;
            }
            base.Dispose(disposing);
        }
    }
}
