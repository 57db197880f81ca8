using System;
using System.Collections.ObjectModel;

namespace SOLRELIO.Common
{
    /// <summary>
    /// Provides strongly typed Operation items.
    /// </summary>
    public class OperationCollection : System.Collections.ObjectModel.KeyedCollection<string, IOperation>, IDisposable
    {

        /// <summary>
        /// Generates the item key Required by KeyedCollection<TKey,TValue>
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override string GetKeyForItem(IOperation item)
        {
            return item.Name;
        }

        /// <summary>
        /// Required by implementation of the IDisposable interface
        /// </summary>
        public void Dispose()
        {
            // Call Dispose with true.  
            Dispose( true );
            // Take yourself off the finalization.  
            GC.SuppressFinalize( this );
        }


        /// <summary>
        /// Disposes every contained operation and then empties the collection, so the collection
        /// owns its items.
        /// </summary>
        private void Dispose( bool disposable )
        {
            // If disposable is true, dispose all managed and unmanaged resources.
            if( disposable )
            {
                // Dispose each operation		
                foreach( var operation in this )
                {
                    if( operation != null )
                    {
                        operation.Dispose();
                    }
                }

                Clear();

            }
        }
    }
}
