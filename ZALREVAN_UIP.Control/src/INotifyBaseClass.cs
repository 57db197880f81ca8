/*
 * Base class for the bindable data items. Subclass setters call OnPropertyChanged with the
 * property name, and the event is raised through explicit accessors over a protected delegate
 * field. Dispose only suppresses finalization.
 */
using System;
using System.ComponentModel;

namespace ZALREVAN_UIP.Control
{    
    public class INotifyBaseClass : INotifyPropertyChanged, IDisposable
    {
        #region INotifyPropertyChanged

        public INotifyBaseClass()
        {
           
        }

        protected PropertyChangedEventHandler _PropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string info)
        {
            if (_PropertyChanged != null)
                _PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
