using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;


namespace SOLRELIO.UI
{
    /// <summary>
    /// Collection of detachable widgets, collection is a key value pair, which keeps track of all the widgets corresponding to a device name
    /// </summary>
    public class DeviceWidgetCollection : KeyedCollection<string, IWidgetController>, IDisposable
    {
        #region Methods
        /// <summary>
        /// Items are keyed by Name, so two widgets with the same name cannot both be added, and a
        /// null name throws.
        /// </summary>
        protected override string GetKeyForItem(IWidgetController item)
        {
            return item.Name;
        }

        /// <summary>
        /// Disposes the DeviceWidgetCollection
        /// </summary>
        public void Dispose()
        {
            // true marks a call from code, so the widgets are disposed; no finalizer is declared.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        

        /// <summary>
        /// Disposes the DeviceWidgetCollection
        /// </summary>
        /// <param name="disposable">true or false</param>
        private void Dispose(bool disposable)
        {
            /* free managed resources */
            if (disposable)
            {
                // Items is cleared only after the loop, so the enumeration does not see a change
                // to the collection.
                IEnumerator<IWidgetController> widgets = this.GetEnumerator();

                while (widgets.MoveNext())
                {
                    IWidgetController widget = widgets.Current;
                    
                    if (widget != null)
                    {
                        // A widget whose Dispose throws stops the loop, so the widgets after it
                        // are not disposed and the list is not cleared.
                        widget.Dispose();
                        widget = null;
                    }
                }

                // Items.Clear goes round ClearItems, so the key lookup is not updated by this
                // call.
                this.Items.Clear();
            }
        }
        #endregion
    }
}
