using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SOLRELIO.Configuration
{
    /// <summary>
    /// Description: This class is a wrapper for a ConfigurationElementCollection to,
    /// be able to be used by an Observable collection
    /// In ConfigurationElementCollection, it was not possible
    /// to inherit from it because of the missing blank constructor.
    /// 
    /// This class is implemented in a way that, 
    ///  when a user wants to access this collection, he/she'll get an ObservableCollection of IConfigurationElement
    /// then he/should use the static call to ToConfigurationElementCollection to get the typed collection with real values.
    /// </summary>
    public class ReadOnlyObservableConfigurationElementCollection : ReadOnlyObservableCollection<IConfigurationElement>, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Wraps the given collection, so changes made to it show through this read only view.
        /// </summary>
        public ReadOnlyObservableConfigurationElementCollection(ObservableCollection<IConfigurationElement> collection)
            : base(collection)
        {
        }
        #endregion
        /// <summary>
        /// Convert a ConfigurationElementCollection into an observableCollection
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        public static ReadOnlyObservableConfigurationElementCollection ToReadOnlyCollection(ConfigurationElementCollection collection)
        {
            // A null source gives an empty collection instead of null.
            ObservableCollection<IConfigurationElement> _localCollection = new ObservableCollection<IConfigurationElement>();
            if (collection != null)
            {
                foreach (IConfigurationElement element in collection)
                {
                    _localCollection.Add(element);
                }
            }
            return new ReadOnlyObservableConfigurationElementCollection(_localCollection);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Disposes every element, then empties the wrapped list, so the source collection is
        /// cleared too.
        /// </summary>
        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                System.Collections.IEnumerator enumAttributes = this.GetEnumerator();
                if (enumAttributes != null)
                {
                    while (enumAttributes.MoveNext())
                    {
                        IConfigurationElement element = enumAttributes.Current as IConfigurationElement;
                        if (element != null)
                        {
                            element.Dispose();
                            element = null;
                        }
                    }
                }

                if (Items != null)
                {
                    Items.Clear();
                }
            }
        }
    }
}
