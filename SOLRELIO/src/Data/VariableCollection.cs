/*
 * Keyed store of variables indexed by Name that also owns them: disposing the collection disposes
 * each contained variable and then empties the underlying list.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections;
using SOLRELIO.Common;
namespace SOLRELIO.Data
{
    public class VariableCollection : KeyedCollection<String,IVariable>, IDisposable
    {
        /// <summary>
        /// Keys come from each variable's Name, so adding a second variable with the same name
        /// throws ArgumentException, and string lookups use that name.
        /// </summary>
        protected override String GetKeyForItem(IVariable item)
        {
            return item.Name;
        }

        #region IDisposable
        public void Dispose()
        {
            if (this.Items != null)
            {
                IEnumerator enumerator = this.GetEnumerator();
                if (enumerator != null)
                {
                    while (enumerator.MoveNext())
                    {
                        IVariable variable = enumerator.Current as IVariable;
                        if (variable != null)
                        {
                            variable.Dispose(); 
                            variable = null;
                        }
                    }
                }

                this.Items.Clear();
            }
        }
        #endregion
    }
}
