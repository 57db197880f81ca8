/*
 * Carries per-operation settings: a retry limit (default 3), attempts so far, a priority and a
 * session id that starts as Guid.Empty.
 */
using System;

using SOLRELIO.Core;

namespace SOLRELIO.Common
{
	public class OperationContext
	{
		private int _NumberOfRetry = 3;

		public int NumberOfRetry
		{
			get{return _NumberOfRetry;}
			set{ _NumberOfRetry = value; }
		}

		/// <summary>
		/// Defaults to Priorities.Medium, 2; the setter accepts any int.
		/// </summary>
		private int _priority = Priorities.Medium;

		public int Priority
		{
			get{ return (int)_priority;}
			set{ _priority = value; }
		}

		private Guid _SessionID = Guid.Empty;
		
		public Guid SessionID
		{
			get{ return _SessionID;}
			set{ _SessionID = value;}
		}

		private int _RetryAttempted = 0;
		
		public int RetryAttempted
		{
			get{ return _RetryAttempted;}
			set{ _RetryAttempted = value;}
		}

	}
}
