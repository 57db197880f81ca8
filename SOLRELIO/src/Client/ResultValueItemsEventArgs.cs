using System;

namespace SOLRELIO.Client
{
	/// <summary>
	/// This class has the response and exception events
	/// </summary>
	public class ResultValueItemsEventArgs : EventArgs
	{
		/// <summary>
		/// The read response carried by a data notification.
		/// </summary>
		public ReadResponse Response
		{
			get
			{
				return _Response;
			}
		}
		private ReadResponse _Response = null;
		
		public ResultValueItemsEventArgs( ReadResponse response )
		{
			_Response = response;
		}
	}
}
