/*
 * Observable list of EnumItem with lookup by name and disposal of every item it holds.
 */
using System;
using System.Collections.Generic;
using SOLRELIO.Util;

namespace SOLRELIO.Client
{
	public class Enumeration : ObservableCollectionEx<EnumItem>, IDisposable
	{
		public EnumItem GetEnumItem(string name)
		{
			// Linear scan that returns the first item whose Name matches, or null when none does.
			foreach (EnumItem item in this) {
				if (item.Name == name) return item;
			}
			return null;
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
				// Each item is disposed but stays in the list.
				IEnumerator<EnumItem> itr = this.GetEnumerator();
				while (itr.MoveNext())
				{
					EnumItem item = itr.Current;
					if (item != null)
					{
						item.Dispose();
						item = null;
					}
				}
			}
		}

		#endregion
	}

}
