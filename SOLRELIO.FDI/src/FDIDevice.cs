/*
 * Extends ClientFDADevice with retrying reads and writes and with item groups built from
 * configuration. Initialize runs the inherited setup steps in a fixed order, while features are
 * loaded separately through ReadFeatures. MsgRead and MsgWrite wrap the inherited Read and Write,
 * repeating a call every 50 ms while it returns status code 5101 and the device is not stopped.
 * GetGroup builds a Group from the groupSection configuration, filtering items by feature
 * expressions and giving them localized labels, and GetItemCollectionFromGroup turns that group
 * into an ItemCollection of bare names.
 */
using System.Linq;
using System.Text;
using SOLRELIO.Data;
using System.Windows;
using SOLRELIO.Configuration;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Network;
using System.Threading;
using SOLRELIO.Util;
using Microsoft.Win32;

namespace SOLRELIO.FDI
{
    public class FDIDevice : ClientFDADevice
    {
        /// <summary>
        /// Name of the device configuration section whose elements are the groups GetGroup looks up
        /// by name.
        /// </summary>
        private static readonly string GroupSectionName = "groupSection";
        Window _MsgWindow = null;
        public FDIDevice(SOLRELIO.UI.IDPIContainer container, IDataSource dataSource)
            : base(container, dataSource)
        {
        }

        #region Interface
        public override void Initialize()
        {
            InitializeDeviceConfiguration();
            InitializeUIConfiguration();
            InitializeSubscriptionThread();
            InitializeFormatters();
            InitializeValidators();
        }

        /// <summary>
        /// Sets the Data Source
        /// </summary>
        /// <param name="dataSource">Data Source</param>
        public void SetDataSource(IDataSource dataSource)
        {
            // Rejects null before replacing the inherited _DataSource field.
            Guard.ArgumentNotNull(dataSource, "dataSource");
            _DataSource = dataSource;
        }

        public void ReadFeatures()
        {
            // Loads features on demand; Initialize does not call this.
            InitializeFeatures();
        }

        public void SetMsgWindow(Window msgwindow) 
        { 
            _MsgWindow = msgwindow; 
        }

        public override bool IsFeatureSetMatch(string expressionString)
        {
            // Forwards unchanged to the base class; GetGroup's IncludeIf filtering goes through
            // this override.
            return base.IsFeatureSetMatch(expressionString);
        }

        public override bool IsFeatureEnabled(string name)
        {
            return base.IsFeatureEnabled(name);
        }

        /// <summary>
        /// Get Item Collection from Group
        /// </summary>
        public ItemCollection GetItemCollectionFromGroup(Group group)
        {   
            Guard.ArgumentNotNull(group, "group");        
            // Each Item gets only its Name; labels stay on the group, and a group with no items
            // gives an empty collection.
            ItemCollection itemCollection=new ItemCollection();
            Item item;
            foreach (GroupItemName groupItemName in group.ItemList)
            {
                item=new Item();
                item.Name  = groupItemName.Name;
                itemCollection.Add(item);
            }
            return itemCollection;
        }

        #endregion Interface
        #region FrameWork
        /// <summary>
        /// Reads once; on a bad status, retries every 50 ms only while the code is 5101 and
        /// _Isstopped is false, so any other bad code returns at once. A retry may return a
        /// different bad code, which ends the loop and is returned. Example: results 5101, 5101,
        /// good give good after two retries and one 50 ms sleep. The calling thread blocks for as
        /// long as 5101 persists.
        /// </summary>
        public StatusCode MsgRead(string itemName, out object value)
        {
            Guard.StringNotNullOrEmpty(itemName, "itemName");
            StatusCode sc = Read(itemName, out value);
            if (!StatusCode.IsGood(sc))
            {
                while ((sc.Code == 5101) && !_Isstopped)
                {
                    Log.Error("Communication error Occured!!");
                    sc = Read(itemName, out value);
                    if (StatusCode.IsGood(sc))
                    {
                        break;
                    }
                    Thread.Sleep(50);
                }
            }
            return sc;
        }
        public StatusCode MsgRead(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection valueResultCollection, out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToRead, "itemsToRead");
            StatusCode sc = StatusCode.Bad;
            valueResultCollection = null;
            diagnosticInfoCollection = null;
            sc = Read(context, itemsToRead, out valueResultCollection, out diagnosticInfoCollection);
            // The call counts as good if any single item result is good, even when the overall
            // status from Read is bad; with no good item that overall status stands.
            foreach (ItemValueResult ivr in valueResultCollection)
            {
                if (StatusCode.IsGood(ivr.StatusCode))
                {
                    sc = StatusCode.Good;
                    break;
                }
            }

            if (!StatusCode.IsGood(sc))
            {
                // Retries are judged by the overall status alone, not by item results, and each
                // retry replaces both out collections.
                while ((sc.Code == 5101) && !_Isstopped)
                {
                    Log.Error("Communication error Occured!!");
                    sc = Read(context, itemsToRead, out valueResultCollection, out diagnosticInfoCollection);
                    if (StatusCode.IsGood(sc))
                    {
                        break;
                    }
                    Thread.Sleep(50);
                }
            }
            return sc;
        }

        public StatusCode MsgWrite(string itemName, object value)
        {
            Guard.StringNotNullOrEmpty(itemName, "itemName");
            Guard.ArgumentNotNull(value, "value");
            StatusCode sc = Write(itemName, value);

            // Same rule as MsgRead: the unchanged write is repeated every 50 ms while the code
            // stays 5101 and the device is not stopped.
            if (!StatusCode.IsGood(sc))
            {
                while ((sc.Code == 5101) && !_Isstopped)
                {
                    Log.Error("Communication error Occured!!");
                    sc = Write(itemName, value);
                    if (StatusCode.IsGood(sc))
                    {
                        break;
                    }
                    Thread.Sleep(50);
                }
            }
            return sc;
        }

        #endregion FrameWork
        public ItemCollection GetItemCollectionFromGroup(string groupName)
        {
            Guard.StringNotNullOrEmpty(groupName,"groupName");
            Group group = GetGroup(groupName);
            return GetItemCollectionFromGroup(group);
        }
        public Group GetGroup(string groupName)
        {
            Guard.StringNotNullOrEmpty(groupName, "groupName");

            // A group always comes back: it stays empty when the section or the named group
            // element is missing, so an unknown name looks like an empty group.
            Group group = new Group(groupName);
            Section section = DeviceConfiguration.GetSection(GroupSectionName);
            if (null != section)
            {
                IConfigurationElement element = section.GetElement(groupName);
                if (null != element)
                {
                    foreach (IConfigurationElement itemElement in element.Children)
                    {
                        // Each child is read as a GroupItemDefinition: Name names a variable
                        // definition, and IncludeIf is an optional feature expression.
                        GroupItemDefinition groupElement = itemElement as GroupItemDefinition;
                        string variableName = groupElement.Name;
                        string includeIf = groupElement.IncludeIf;
                        VariableDefinition variableDefinition = GetVariableDefinition(variableName);
                        bool match = true;
                        // An empty IncludeIf includes the item; otherwise IsFeatureSetMatch
                        // decides.
                        if (!string.IsNullOrEmpty(includeIf))
                        {
                            match = IsFeatureSetMatch(includeIf);                                                                            
                        }
                        if (match)
                        {
                            // A missing variable definition only logs an error and drops that
                            // item; the rest of the group is still built.
                            if (variableDefinition != null)
                            {
                                // The label is the variable's PrefixLabel, a space, then the group
                                // item's Label if set or else the variable's Label, each passed
                                // through ResourceProvider.GetString; whitespace-only labels count
                                // as unset. Example: PrefixLabel P and item Label L give
                                // GetString(P) + " " + GetString(L).
                                if(!string.IsNullOrWhiteSpace(variableDefinition.PrefixLabel))
                                {
                                    if (!string.IsNullOrWhiteSpace(groupElement.Label))
                                    {
                                        group.AddItem(new GroupItemName(variableName, ResourceProvider.GetString(variableDefinition.PrefixLabel) + " " + ResourceProvider.GetString(groupElement.Label)));
                                    }
                                    else
                                    {
                                        group.AddItem(new GroupItemName(variableName, ResourceProvider.GetString(variableDefinition.PrefixLabel) + " " + ResourceProvider.GetString(variableDefinition.Label)));
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrWhiteSpace(groupElement.Label))
                                    {
                                        group.AddItem(new GroupItemName(variableName, ResourceProvider.GetString(groupElement.Label)));
                                    }
                                    else
                                    {
                                        group.AddItem(new GroupItemName(variableName, ResourceProvider.GetString(variableDefinition.Label)));
                                    }
                                }
                            }
                            else
                            {
                                Log.Error("Group item: " + variableName + "Not found");                                
                            }
                        }
                        
                    }
                }
            }
            return group;
        }

    }
}
