/*
 * Base class giving subclasses property-change notification and a disposal pattern whose
 * Dispose(bool) hook does nothing unless overridden.
 */
using System;
using System.ComponentModel;

namespace SOLRELIO.Core
{
	public class DPIBase : INotifyPropertyChanged, IDisposable
	{
		public DPIBase() 
		{
		}
		
		/// <summary>
		/// Backing delegate for PropertyChanged, protected so derived classes can read or replace
		/// it.
		/// </summary>
		protected PropertyChangedEventHandler _PropertyChanged = null;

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

		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		protected void OnPropertyChanged(string info)
		{
			if (_PropertyChanged != null)
				_PropertyChanged(this, new PropertyChangedEventArgs(info));
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
