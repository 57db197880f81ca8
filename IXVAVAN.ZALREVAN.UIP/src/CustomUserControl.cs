using System;
using System.Windows;
using System.Windows.Markup;
using System.IO;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.ComponentModel;
using SOLRELIO.UI;
using SOLRELIO.Network;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Controls;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Base control for the widgets in this plug-in. Most interface members are empty, and Save and
    /// close checks always report success.
    /// </summary>
    public class CustomUserControl : UserControl, IWidget, IControl, IDisposable, IContainerControl, IControlEx
    {
        #region Public Properties

        /// <summary>
        /// Gets/Sets the FDIApplication 
        /// </summary>
        public SOLRELIO.FDI.IFDIApplication FDIApplication { get; set; }

        /// <summary>
        /// Gets/Sets the IContainer 
        /// </summary>
        public IDPIContainer Container { get; set; }

        /// <summary>
        /// Gets/Sets the child controls list
        /// </summary>
        public ControlCollection ControlList { get; set; }

        /// <summary>
        /// Gets/Sets the ControlDefinition
        /// </summary>
        public ControlDefinition Definition { get; set; }

        /// <summary>
        /// Gets/Sets the widget controller
        /// </summary>
        public IWidgetController Controller { get; set; }

        /// <summary>
        /// Gets/Sets the enable close widget flag
        /// </summary>
        public bool EnableCloseWidget { get; set; }

        /// <summary>
        /// Gets the widget dirty status
        /// </summary>
        public bool IsDirty
        {
            // Always reports dirty, whatever the control's state.
            get { return true; }
        }

        /// <summary>
        /// Gets/Sets the IXVAVAN device
        /// </summary>
        public IDevice Device { get; set; }

        /// <summary>
        /// Gets/Sets the enable flag
        /// </summary>
        public new bool Enabled { get; set; }

        /// <summary>
        /// Gets/Sets the visible flag
        /// </summary>
        public new bool Visible { get; set; }

        /// <summary>
        /// Gets/Sets the widget name
        /// </summary>
        public string WidgetName { get; set; }

        /// <summary>
        /// Gets or sets the object for progress bar user control
        /// </summary>
        public ProgressWindow ProgressControl { get; set; }

        /// <summary>
        /// Gets or sets model for progress bar user control data items
        /// </summary>
        public ProgressInfoData ProgressDataModel { get; set; }

        /// <summary>
        /// Gets or sets a progress background worker
        /// </summary>
        public BackgroundWorker ProgressWorker { get; set; }

        #endregion

        #region Public Methods
        /// <summary>
        /// Adds a child control
        /// </summary>
        /// <param name="controlDefinition">ControlDefinition</param>
        public void AddControl(ControlDefinition controlDefinition)
        {
        }

        /// <summary>
        /// Removes a child control
        /// </summary>
        /// <param name="name">string</param>
        public void RemoveControl(string name)
        {
        }

        /// <summary>
        /// Initializes control
        /// </summary>
        public virtual void Initialize()
        {
            // Container has to be assigned before Initialize runs; the resolved application is
            // later used to build file paths.
            FDIApplication = Container.Resolve<SOLRELIO.FDI.IFDIApplication>();
            // ApplyLabels is called only from here, so derived classes get their labels applied
            // during initialization.
            ApplyLabels();
        }

        /// <summary>
        /// To close the widget
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Sets the widget header label
        /// </summary>
        /// <param name="str">string</param>
        public void SetHeaderLabel(string str)
        {
        }

        /// <summary>
        /// To request widget close
        /// </summary>
        public void OnRequestCloseDeviceWidget()
        {
        }

        /// <summary>
        /// Cancel changes
        /// </summary>
        public void CancelChanges()
        {
        }

        /// <summary>
        /// Save the widget data changes
        /// </summary>
        /// <returns>bool</returns>
        public bool Save()
        {
            return true;
        }

        /// <summary>
        /// Checks for dirty warning or some other precautions needs to be taken before closing the widget
        /// </summary>
        /// <returns>bool</returns>
        public bool PrepareToClose()
        {
            return true;
        }

        /// <summary>
        /// Checks if widget is in a state to close
        /// </summary>
        /// <param name="status">string</param>
        /// <returns>bool</returns>
        public bool IsItSafeToClose(ref string status)
        {
            return true;
        }

        /// <summary>
        /// To activate widget
        /// </summary>
        public void ActivateWidget()
        {
        }

        /// <summary>
        /// To deactivate widget
        /// </summary>
        public void DeactivateWidget()
        {
        }

        /// <summary>
        /// To set the window of widget control
        /// </summary>
        /// <param name="window">Window</param>
        public void SetParentWindow(Window window)
        { }

        public virtual void ApplyLabels()
        {
        }

        /// <summary>
        /// Private method to close the progress bar control
        /// </summary>
        internal void CloseProgressWindow()
        {
            // BeginInvoke queues the close without waiting for it, so ProgressControl can still be
            // non-null right after this call returns.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
            {
                if (ProgressControl != null)
                {
                    ProgressControl.Close();
                    ProgressControl = null;
                }
            }));
        }

        /// <summary>
        /// To Convert String to Double
        /// </summary>
        /// <param name="value">string</param>
        internal double ConvertGraphValue(string value)
        {
            double result;
            // Text that cannot be parsed gives 0 instead of throwing.
            double.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Saves the graph stream data as JPGI file.        
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="imageArray"></param>
        internal void SaveStearmAsImage(string fileName, byte[] imageArray)
        {
            // FileMode.Create overwrites any file that already exists at the path.
            FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            BinaryWriter writer = new BinaryWriter(fileStream);
            // If the write throws, the writer and the file stream are not closed.
            writer.Write(imageArray);
            writer.Close();
        }
        #endregion

        /// <summary>
        /// Disposes local instance
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the progress and child control resources
        /// </summary>
        /// <param name="isDisposable"></param>
        public virtual void Dispose(bool isDisposable)
        {
            // Managed members are released only when disposing explicitly.
            if (isDisposable)
            {
                if (ProgressWorker != null)
                {
                    // CancelAsync only asks the worker to stop; the worker is not awaited before
                    // it is disposed.
                    ProgressWorker.CancelAsync();
                    ProgressWorker.Dispose();
                    ProgressWorker = null;
                }

                if (ProgressDataModel != null)
                {
                    ProgressDataModel.Dispose();
                    ProgressDataModel = null;
                }

                if (ProgressControl != null)
                {
                    // The progress window is dropped without Close being called;
                    // CloseProgressWindow is the method that closes it.
                    ProgressControl = null;
                }

                if (ControlList != null)
                {
                    ControlList.Dispose();
                    ControlList = null;
                }
                if (Definition != null)
                {
                    Definition = null;
                }
                
            }
        }

    }
}
