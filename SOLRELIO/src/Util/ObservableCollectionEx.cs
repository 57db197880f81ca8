using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Collections.Specialized;

namespace SOLRELIO.Util
{
	public class ObservableCollectionEx<T> : ObservableCollection<T>
	{
		/// <summary>
		/// This event hides the base event, so only handlers attached through this type get the
		/// dispatcher marshalling.
		/// </summary>
		public override event NotifyCollectionChangedEventHandler CollectionChanged;

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			// Be nice - use BlockReentrancy like MSDN said
			using (BlockReentrancy())
			{
                NotifyCollectionChangedEventHandler eventHandler = CollectionChanged;
				if (eventHandler == null) return;
				// Each handler is called on its own, so a UI subscriber runs on its own dispatcher
				// thread while others run on the caller's thread.
				Delegate[] delegates = eventHandler.GetInvocationList();
				// Walk thru invocation list
				foreach (NotifyCollectionChangedEventHandler handler in delegates)
				{
					DispatcherObject dispatcherObject = handler.Target as DispatcherObject;
					// If the subscriber is a DispatcherObject and different thread
					if (dispatcherObject != null && dispatcherObject.CheckAccess() == false)
					{
						// Invoke handler in the target dispatcher's thread
						dispatcherObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, e);
					}
					else // Execute handler as is
						handler(this, e);
				}
			}
		}
	}
}
