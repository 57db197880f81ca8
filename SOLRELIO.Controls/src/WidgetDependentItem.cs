namespace SOLRELIO.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Class contains Widget Dependent Item for monitor and function screens.
    /// </summary>
    public class WidgetDependentItem : DataControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetDependentItem"/> class.
        /// </summary>
        public WidgetDependentItem() 
        {
            
        }

        #endregion //Constructor

        #region Events

        /// <summary>
        /// Occurs When WidgetDependentItem has been initalized and ready to interact with user.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Unloading closes the item, so reloading the same instance into the tree does not
            // restore its state.
            this.Unloaded += WidgetDependentItem_Unloaded;
        }

        /// <summary>
        /// Called when [Widget Dependent Item unloaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void WidgetDependentItem_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloaded can fire more than once for one instance, so Close may run more than once.
            Close();
        }
        #endregion //Events

        /// <summary>
        /// Closes the WidgetDependentItem.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
    }
}
