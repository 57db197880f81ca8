using System;
using System.Linq;
using SOLRELIO.UI;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Client;
using SOLRELIO.Localization;

namespace SOLRELIO.DeviceUI.Mediators
{
    /// <summary>
    /// Implements base functionality for Mediator.
    /// Incoming messages are from DeviceUI.
    /// Outgoing messages are to DeviceUI.
    /// </summary>
    public class WidgetMediatorBase
    {
        #region Private member declarations
        /// <summary>
        /// Name of Mediator
        /// </summary>
        protected string _Name;
        /// <summary>
        /// Defiinition of Mediator
        /// </summary>
        protected WidgetDefinition _WidgetDefinition;
        /// <summary>
        /// IWidgetController Object
        /// </summary>
        protected IWidgetController Controller;
        /// <summary>
        /// IDPIContainer object
        /// </summary>
        private IDPIContainer _Container;
        /// <summary>
        /// IResourceProvider object
        /// </summary>
        private IResourceProvider _StringProvider = null;
        /// <summary>
        /// Device
        /// </summary>
        private SOLRELIO.Network.IDevice _Device;
        #endregion
        #region Properties
        /// <summary>
        /// Container of Widget
        /// </summary>
        /// <returns></returns>
        public IDPIContainer Container
        {
            // Set from outside after construction; the constructor leaves it null.
            get { return _Container; }
            set { _Container = value; }
        }
        /// <summary>
        /// string ResourceProvider
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public IResourceProvider StringProvider
        {
            // No setter and nothing here assigns it, so it stays null unless a subclass sets the
            // field.
            get { return _StringProvider; }
        }
        /// <summary>
        /// Get device
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public SOLRELIO.Network.IDevice Device { get => _Device; set => _Device = value; }
        /// <summary>
        /// Gets Name.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public string Name
        {
            get { return _Name; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetMediatorBase"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataConfiguration">The data configuration.</param>
        /// <param name="widgetDefinition">The widget definition.</param>
        public WidgetMediatorBase(string name, IWidgetController dataConfiguration, WidgetDefinition widgetDefinition)
        {
            // The name is fixed for the life of the mediator and exposed read-only.
            _Name = name;
            _WidgetDefinition = widgetDefinition;
            Controller = dataConfiguration;
        }
        #endregion
        #region Virtual Methods
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public virtual void Initialize() { }
        /// <summary>
        /// Called from DeviceUI after next button has been pressed by user.
        /// </summary>
        /// <remarks></remarks>
        public virtual void OnNext() { }

        /// <summary>
        /// Called from DeviceUI after back button has been pressed by user.
        /// </summary>
        /// <remarks></remarks>
        public virtual void OnBack() { }

        /// <summary>
        /// Called from DeviceUI after done button has been pressed by user. e.g. DPI_TASK_COMPLETED is called. 
        /// SendAttributeData should also be called.
        /// </summary>
        /// <remarks></remarks>
        public virtual void OnFinish(){}

        /// <summary>
        /// Called from DeviceUI after cancel button has been pressed by user. e.g. DPI_TASK_CANCEL is called. 
        /// </summary>
        /// <remarks></remarks>
        public virtual void OnCancel() { }
        
        /// <summary>
        /// Raised after subscription
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="eventArgs">SubscriptionEvent event parameters</param>
        /// <remarks></remarks>
        public virtual void AfterSubscribe(object sender, SubscriptionEvent eventArgs) { }

        /// <summary>
        /// Raised before data is written to the device
        /// </summary>
        /// <param name="source">The event source.</param>
        /// <param name="eventArgs">The <see cref="DPI.Client.WriteItemsEventArgs"/> instance containing the event data.</param>
        /// <remarks></remarks>
        public virtual void BeforeWriteItems(object source, WriteItemsEventArgs eventArgs) { }

        /// <summary>
        /// Raised before data is read from the device
        /// </summary>
        /// <param name="itemsToReadCollection">The items to read collection.</param>
        /// <remarks></remarks>
        public virtual void BeforeReadItems(ItemCollection itemsToReadCollection) { }

        /// <summary>
        /// Raised after data is written to the device
        /// </summary>
        /// <param name="source">The event source.</param>
        /// <param name="eventArgs">The <see cref="DPI.Client.ResultItemsEventArgs"/> instance containing the event data.</param>
        /// <remarks></remarks>
        public virtual void AfterWriteItems(object source, ResultItemsEventArgs eventArgs) { }
        /// <summary>
        /// Raised after data is read from the device
        /// </summary>
        /// <param name="source">The event source.</param>
        /// <param name="eventArgs">The <see cref="DPI.Client.ResultValueItemsEventArgs"/> instance containing the event data.</param>
        /// <remarks></remarks>
        public virtual void AfterReadItems(object source, ResultValueItemsEventArgs eventArgs) { }

       
        #region IDataItemObserver methods
        /// <summary>
        /// Raised when the item is made visible.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="eventArgs">
        /// </param>
        public virtual void DataItemVisible(object sender, DataItemEventArgs eventArgs) { }

        /// <summary>
        /// Raised when the user changes the current value of the item
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="eventArgs">
        /// </param>
        public virtual void UserValueChanged(object sender,DataItemEventArgs eventArgs) { }
        /// <summary>
        /// Raised when the device changes the current value of the item
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="eventArgs">
        /// </param>
        public virtual void DeviceValueChanged(object sender, DataItemEventArgs eventArgs) { }

        /// <summary>
        /// Raised when the item is removed.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="eventArgs">
        /// </param>
        public virtual void DataItemRemoved(object sender, DataItemEventArgs eventArgs) { }

        /// <summary>
        /// Raised when the item is hidden.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="eventArgs">
        /// </param>
        public virtual void DataItemHidden(object sender, DataItemEventArgs eventArgs) { }

        /// <summary>
        /// Raised when the item is enabled.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="eventArgs">
        /// </param>
        public virtual void DataItemEnabled(object sender, DataItemEventArgs eventArgs) { }

        /// <summary>
        /// Raised when the item is disabled.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="eventArgs">
        /// </param>
        public virtual void DataItemDisabled(object sender, DataItemEventArgs eventArgs) { }

        /// <summary>
        /// Raised when a new item is added.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="eventArgs">
        /// </param>
        public virtual void DataItemAdded(object sender, DataItemEventArgs eventArgs) { }

        #endregion

        /// <summary>
        /// Initializes the mediator.
        /// </summary>
        public virtual void InitializeSubscription() { }

        /// <summary>
        /// Befores the close widget.
        /// </summary>
        public virtual void BeforeCloseWidget() { }

        /// <summary>
        /// Called when [widget activate].
        /// </summary>
        public virtual void OnWidgetActivate() { }

        /// <summary>
        /// Called when [widget deactivate].
        /// </summary>
        public virtual void OnWidgetDeactivate() { }

        #endregion
        #region Implementation of IDisposable
        /// <summary>
        /// Implement IDisposable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposable">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposable)
        {
            // Only references are dropped here; nothing is disposed, as the mediator does not own
            // these objects.
            if (disposable)
            {
                // Device is not cleared, so it stays reachable after Dispose.
                if(_WidgetDefinition!=null)_WidgetDefinition = null;
                if(Controller!=null)Controller = null;
                if(_Container!=null)_Container = null;
                if(_StringProvider!=null)_StringProvider = null;
            }
        }
        #endregion
    }
}
