/*
 * Base for named commands that each carry a request and a response parameter collection, plus two
 * dictionary types that empty themselves on disposal. Subclasses supply Initialize. Dispose clears
 * both collections and sets them to null, so Requests and Responses read as null afterwards.
 */
using System;
using System.Collections.Generic;

namespace SOLRELIO.Core
{
	///<summary>
	/// Implementation of the ICommand 
	///</summary>
    public abstract class Command : ICommand, IDisposable
	{

        private string _Name=string.Empty;

		public string Name { get { return _Name; } set { _Name = value; } }

		protected RequestParameterCollection _Requests = null;
		
		public RequestParameterCollection Requests { get { return _Requests; } set { _Requests = value; } }

		protected ResponseParameterCollection _Responses = null;

		public ResponseParameterCollection Responses { get { return _Responses; } set { _Responses = value;} }

        /// <summary>
        /// Both collections exist from construction, so a command's collections are non-null until
        /// it is disposed.
        /// </summary>
        public Command()
		{
			_Requests = new RequestParameterCollection();
			_Responses = new ResponseParameterCollection();
		}

		#region ICommand Members

		public abstract bool Initialize();
        #endregion

		#region IDisposable Members

		public void Dispose() 
		{
			Dispose(true);
		}
	
		/// <summary>
		/// Public and virtual, so overrides should call this base to release the two collections.
		/// </summary>
		public virtual void Dispose(bool disposable)
		{
			if (disposable) {
				if(_Requests != null){
					_Requests.Clear();
					_Requests = null;
				}
				if(_Responses != null){
					_Responses.Clear();
					_Responses = null;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Maps a key to a list of parameters; disposal only clears the map and leaves the lists and
	/// parameters untouched.
	/// </summary>
	public class CommandDictionary : Dictionary<string, List<IParameter>>, IDisposable
	{
		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (disposing) {
				this.Clear();
			}
		}
	
		#endregion
	}

	/// <summary>
	/// Keyed by parameter object with a string value; disposal just removes all entries.
	/// </summary>
	public class ParameterCollection : Dictionary<IParameter, string>, IDisposable
	{
		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (disposing) {
				this.Clear();
			}
		}

		#endregion
	}
}
