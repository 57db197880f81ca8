/*
 * Carries one value change as a pair, the new value and the one it replaced, both fixed by the
 * constructor and readable only through private setters.
 */
using System;

namespace SOLRELIO.Data
{
	/// <summary>
	/// Summary description for ValueChangedEventArgs.
	/// </summary>
	public class ValueChangedEventArgs : EventArgs
	{
		private Object _Value;
		private Object _OldValue;

		public Object Value
		{
			get
			{
				return _Value;
			}
			private set
			{
				_Value = value;
			}
		}

		public Object OldValue
		{
			get
			{
				return _OldValue;
			}
			private set
			{
				_OldValue = value;
			}
		}


		public ValueChangedEventArgs( Object value, Object oldValue )
		{
			OldValue = oldValue;
			Value = value;
		}
	}
}
