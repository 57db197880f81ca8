/*
 * Keyed collection of widget mediators indexed by each mediator's Name; disposing it disposes
 * every mediator, then empties the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using SOLRELIO.Util;

namespace SOLRELIO.UI
{
	public class MediatorCollection : KeyedCollection<string, IWidgetMediator>, IDisposable
	{
		/// <summary>
		/// The key is read when an item is added, so adding a second mediator with an existing name
		/// makes Add throw ArgumentException.
		/// </summary>
		protected override string GetKeyForItem(IWidgetMediator item)
		{
			return item.Name;
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposable)
		{
			if (disposable)
			{
				IEnumerator<IWidgetMediator> itr = this.GetEnumerator();
				while (itr.MoveNext())
				{
					IWidgetMediator item = itr.Current;
					if (item != null)
					{
						item.Dispose();
						item = null;
					}
				}
				this.Clear();
			}
		}
		#endregion
	}
}
