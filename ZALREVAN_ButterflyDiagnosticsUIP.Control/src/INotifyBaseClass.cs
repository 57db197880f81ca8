/*
 * Serves as a base for bindable models. It exposes PropertyChanged through explicit add and remove
 * accessors over a protected delegate, which subclasses raise with OnPropertyChanged. It also
 * supplies the Dispose pattern with an empty overridable Dispose(bool).
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALREVAN_ButterflyDiagnosticsUIP.Control
{
    /// <summary>
    /// INotify Base class
    /// </summary>
    public class INotifyBaseClass : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _PropertyChanged += value;
            }
            remove
            {
                _PropertyChanged -= value;
            }
        }

        protected PropertyChangedEventHandler _PropertyChanged;

        protected void OnPropertyChanged(string info)
        {
            // The null-conditional call skips raising the event when no handler is subscribed.
            _PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
               
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Override this to release resources in subclasses.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
           
        }
    }
}
