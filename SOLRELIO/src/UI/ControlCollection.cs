using System;
using System.Collections.ObjectModel;

using SOLRELIO.Util;

namespace SOLRELIO.UI
{
	/// <summary>
	/// Summary description for ControlCollection.
	/// </summary>
	public class ControlCollection : KeyedCollection<string, IControl>, IDisposable
	{
		#region KeyedCollection behaviour
		protected override string GetKeyForItem(IControl item)
		{
			// Controls are keyed by their definition name, so names must be unique and Definition
			// must not be null.
			return item.Definition.Name;
		}
		#endregion KeyedCollection behaviour
		#region IDisposable

		public void Dispose() 
		{
			Dispose(true);       
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) 
		{
			if (disposing == true)
			{
				foreach( IControl control in this )
				{
					if( control != null )
					{
						// First remove all references
						if( control.Device != null )
						{
							// Detaching from the device comes before disposing so the device no
							// longer holds the control.
							control.Device.RemoveControl( control );
						}

						// We are done with the Control, dispose it
						control.Dispose();
					}
				}

				// clear the collection last, since if control is disposing, it will find itself in the target collection ans thus find a clear not in target exception
				this.ClearItems();
			}
		}
		#endregion IDisposable
	}
}
