using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using SOLRELIO.Common;
using System.Windows.Controls;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Interop;
using System.Windows.Threading;
using SOLRELIO.Client;
using SOLRELIO.Network;

namespace SOLRELIO.UI
{
    /// <summary>
    /// Class definition for list of Widgets of Device UI
    /// </summary>
    public class UIWidgetCollection : List<IWidget>, IDisposable
    {
        /// <summary>
        /// Implementation of IDisposable to clean up widgets and clear collection.
        /// </summary>
        public void Dispose()
        {
            // The widgets are shut down by the collection, so they must not be disposed again
            // elsewhere.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose will close and dispose all widgets in this collection and then clear the collection.
        /// </summary>
        /// <param name="disposable">If set to <c>true</c>, then Dispose is being called from Dispose and not from Finalize.</param>
        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                // Each widget is deactivated, then closed, then disposed, in that order; null
                // entries are skipped.
                foreach (IWidget w in this)
                {
                    if (w != null)
                    {
                        w.DeactivateWidget();
                        w.Close();
                        w.Dispose();
                    }
                }
                // Clearing leaves an empty collection that can still be used after Dispose.
                this.Clear();
            }
        }
    }

    /// <summary>
    /// Class definition for KeyedCollection of Widgets of Device UI
    /// </summary>
    public class WidgetCollection : KeyedCollection<string, IWidget>, IDisposable
    {

        /// <summary>
        /// Get Key for Item Widget Name
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override String GetKeyForItem(IWidget item)
        {
            // The name must not be null, since KeyedCollection rejects null keys.
            return item.WidgetName;
        }

        /// <summary>
        /// Implementation of IDisposable to clean up widgets and clear collection.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose will close and dispose all widgets in this collection and then clear the collection.
        /// </summary>
        /// <param name="disposable">If set to <c>true</c>, then Dispose is being called from Dispose and not from Finalize.</param>
        private void Dispose(bool disposable)
            {
                if (disposable)
                {
                    foreach (IWidget w in this)
                    {
                        if (w != null)
                        {
                            w.DeactivateWidget();
                            w.Close();
                            w.Dispose();
                        }
                    }
                    this.Clear();
                }
        }
    }
}
