using System.Threading;

namespace SOLRELIO.Infrastructure
{
	/// <summary>
	/// Contains helper methods for accessing a main UI thread context (where possible)	
	/// </summary>
	public class UIThreadContext
	{	
		/// <summary>
		/// Set once at startup on the UI thread so code on other threads can post work back to it.
		/// </summary>
		public static SynchronizationContext UIContext;
	}
}
