/*
 * Declares everything a screen or rule reaches on one device. This covers identity and
 * configuration, variables with their definitions, enumerations, formatters and labels, and reads
 * and writes in status-code, synchronous, asynchronous and name-based forms. It also covers named
 * subscriptions, feature checks, and the controls, widgets and use cases tied to the device.
 */
using System;
using System.Collections.Generic;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Localization;
using SOLRELIO.UI;

namespace SOLRELIO.Network
{
    /// <summary>
    /// A device the program talks to: its configurations, variables, reads, writes and subscriptions (implemented by <see cref="ClientFDADevice"/>).
    /// </summary>
    public interface IDevice : IDisposable
    {
        DeviceIdentity Identity { get; }
        String DeviceID { get; }
        IResourceProvider ResourceProvider { get; set; }
        /// <summary>
        /// Each configuration is exposed as a settable path and a settable loaded object, so the
        /// two can be assigned separately.
        /// </summary>
        String FDADeviceConfigurationPath { get; set; }
        FDADeviceConfiguration FDADeviceConfiguration { get; set; }
        string DeviceConfigurationPath { get; set; }
        DeviceConfiguration DeviceConfiguration { get; set; }
        DeviceWidgetCollection WidgetCollection { get; }
        IControlFactory ControlFactory { get; set; }
        Queue<IVariable> PublishChangeNotificationQueue { get; set; }

        void Initialize();
        void Stop();
        void Disconnect();
        void CancelRequests(Guid sessionID);

        StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection valueResultCollection, out DiagnosticInfoCollection diagnosticInfoCollection);
        StatusCode Read(OperationContext context, Item itemToRead, out ItemValueResult resultValue, out DiagnosticInfo diagnosticInfo);
        /// <summary>
        /// Name-based shortcut: it takes an FDA item name and gives back a raw object, with no
        /// OperationContext or diagnostics; Write(string, object) is its counterpart.
        /// </summary>
        StatusCode Read(string FDAName, out object value);
        /// <summary>
        /// Unlike Read, it returns the value collection itself rather than a StatusCode;
        /// diagnostics still come out through the out parameter.
        /// </summary>
        ItemValueResultCollection ReadSync(OperationContext context, ItemCollection itemsToRead, out DiagnosticInfoCollection diagnosticInfoCollection);
        IAsyncResult ReadAsync(OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback);
        StatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection resultCollection, out DiagnosticInfoCollection diagnosticInfoCollection);
        StatusCode Write(OperationContext context, ItemValue itemToWrite, out ItemResult result, out DiagnosticInfo diagnosticInfo);
        StatusCode Write(string FDAName, object value);
        IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceWriteCallback);

        /// <summary>
        /// Each comparison takes a device item name and a value of type T. T must be IConvertible
        /// and IComparable, so an implementation can convert the item's value to T and compare it
        /// with CompareTo.
        /// </summary>
        bool IsDeviceValueEqualsTo<T>(string itemName, T value) where T : System.IConvertible, System.IComparable;
        bool IsDeviceValueGreaterThan<T>(string itemName, T value) where T : System.IConvertible, System.IComparable;
        bool IsDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value) where T : System.IConvertible, System.IComparable;
        bool IsDeviceValueLessorThan<T>(string itemName, T value) where T : System.IConvertible, System.IComparable;
        bool IsDeviceValueLessorThanOrEqualTo<T>(string itemName, T value) where T : System.IConvertible, System.IComparable;

        /// <summary>
        /// GetVariable looks a variable up by name, while GetOrCreateVariable is the form to use
        /// when the variable may not exist yet.
        /// </summary>
        IVariable GetVariable(string name);
        IVariable GetOrCreateVariable(string name);
        VariableDefinition GetVariableDefinition(string name);
        EnumerationDefinition GetEnumeration(string name);
        IValueFormatter GetFormatter(string name);
        string GetLabelForItem(string itemName);
        DataItem CreateBindableDataItem(string dataItemName);

        /// <summary>
        /// Subscriptions can be created unnamed, named, or named and tied to a session Guid, the
        /// same key CancelRequests takes. They are then added, and they can be removed either by
        /// object or by ID string.
        /// </summary>
        IDeviceDataSubscription GetSubscription(string name);
        IDeviceDataSubscription CreateSubscription();
        IDeviceDataSubscription CreateSubscription(string name);
        IDeviceDataSubscription CreateSubscription(string name, Guid sessionID);
        void AddSubscription(IDeviceDataSubscription subscription);
        void RemoveSubscription(IDeviceDataSubscription subscription);
        void RemoveSubscription(string subscriptionId);

        /// <summary>
        /// IsFeatureEnabled checks one feature by name, IsFeatureSetMatch takes an expression
        /// string over features, and FeatureChanged takes a list of feature names.
        /// </summary>
        bool IsFeatureEnabled(string name);
        bool IsFeatureSetMatch(string expressionString);
        void FeatureChanged(List<string> features);

        void RegisterControlWithRule(IControl control);
        void RemoveControl(IControl control);
        void AddWidget(IWidgetController widget);
        void RemoveWidget(IWidgetController widget);
        /// <summary>
        /// A use case can be launched by name, with a bool result, or from a MenuItemDefinition,
        /// with no result.
        /// </summary>
        bool LaunchUseCase(string useCaseName);
        void LaunchUseCase(MenuItemDefinition menuDefinition);
    }
}
