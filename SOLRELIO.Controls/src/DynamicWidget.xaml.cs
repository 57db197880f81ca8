/*
 * Builds the widget's content from its metadata definition. Initialize runs the base setup, then
 * the controller's own initialization, then asks the device's control factory to create the view's
 * first layout into WidgetGroupInner, passing the same controller. When the control is loaded, the
 * controller subscribes and refreshes synchronously. Dispose unhooks the Loaded handler and drops
 * references before base disposal.
 */
using System;
using System.Linq;
using System.Windows;

using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Controls;
using SOLRELIO.Localization;
using SOLRELIO.UI;

namespace SOLRELIO.Controls
{
    /// <summary>
    ///     Widgets defined by metadata
    /// </summary>
    public partial class DynamicWidget : WidgetControl, ILocalizable
    {
        #region Properties

        /// <summary>
        ///     Widget Definition
        /// </summary>
        public WidgetDefinition WidgetDefinition
        {
            get
            {
                // Yields null when Definition holds another type, which BuildLayout treats as
                // nothing to build.
                return this.Definition as WidgetDefinition;
            }
            set
            {
                this.Definition = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        ///  Constructor
        /// </summary>
        public DynamicWidget()
        {
            InitializeComponent();
            this.Loaded += OnDynamicWidgetLoaded;
        }
        #endregion

        #region Methods

        /// <summary>
        ///     Initializes a widget on application
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();           
            // The controller is initialized before BuildLayout hands it to the control factory.
            this.Controller.Initialize();
            this.BuildLayout();
        }

        /// <summary>
        /// Creates widget layout
        /// </summary>
        private void BuildLayout()
        {
            // Any missing level ends the build silently and leaves WidgetGroupInner's content
            // unchanged.
            if (this.WidgetDefinition == null || this.WidgetDefinition.View == null || this.WidgetDefinition.View.Children == null) { return; }

            // Only the view's first child is used; a first child that is not a LayoutDefinition
            // means no content is built.
            LayoutDefinition layoutDefinition = this.WidgetDefinition.View.Children.FirstOrDefault() as LayoutDefinition;
            if (layoutDefinition == null) { return; }

            // Create controls defined within the view
            this.WidgetGroupInner.Content = this.Device.ControlFactory.CreateControl(this.Controller, this, layoutDefinition);
        }

        /// <summary>
        ///     Culture change notification
        /// </summary>
        public void OnCultureChanged(string culture)
        {

        }

        /// <summary>
        /// Method called when the control is loaded
        /// </summary>
        private void OnDynamicWidgetLoaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded again when the control re-enters the visual tree, so Subscribe
            // and RefreshSync may run more than once.
            if (this.Controller != null)

            {
                this.Controller.Subscribe();
                this.Controller.RefreshSync();
            }
        }

        #endregion

        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                this.Loaded -= OnDynamicWidgetLoaded;
                this.WidgetDefinition = null;
                this.WidgetGroupInner = null;
                this.Resources.Clear();
            }
            // Base disposal runs after this class has cleared its own references.
            base.Dispose(isDisposable);
        }
    }
}
