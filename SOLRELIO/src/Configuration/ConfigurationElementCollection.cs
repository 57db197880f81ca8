namespace SOLRELIO.Configuration
{
  using System;
  using System.Collections.ObjectModel;

  /// <summary>
  /// ConfigurationElementCollection implements a keyed collection object. 
  /// It uses the inherited abstract method GetKeyForItem() to to get the 
  /// key for the object. 
  /// </summary>
  [Serializable]
  public class ConfigurationElementCollection : KeyedCollection<string, IConfigurationElement>, IDisposable
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the ConfigurationElementCollection class.
    /// </summary>
    public ConfigurationElementCollection()
    {
    }
    #endregion


    /// <summary>
    /// Method used by the KeyedCollection class to get the key for the element.
    /// </summary>
    protected override string GetKeyForItem(IConfigurationElement item)
    {
      // Element names are the keys, so two elements with the same Name cannot both be added.
      return item.Name;
    }


    public ConfigurationElement[] ToArray()
    {
      ConfigurationElement[] arr = new ConfigurationElement[this.Count];
      for (int i = 0; i < this.Count; i++)
      {
        // Items that are not ConfigurationElement come out as null entries in the array.
        arr[i] = this.Items[i] as ConfigurationElement;
      }
      return arr;
    }


    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Each element is disposed before the collection is cleared, so the collection owns its
        // elements and they must not be used after this.
        var enumerator = this.GetEnumerator();
        if (enumerator != null)
        {
          while (enumerator.MoveNext())
          {
            IConfigurationElement element = enumerator.Current as IConfigurationElement;
            if (element != null)
            {
              element.Dispose();
              element = null;
            }
          }
        }
        this.ClearItems();
      }
    }

  }
}
