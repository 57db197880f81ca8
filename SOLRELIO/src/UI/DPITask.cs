using System;

using SOLRELIO.Network;
using SOLRELIO.Common;

namespace SOLRELIO.UI
{
	public class DPITask : IDPITask, IDisposable
	{
		#region Member Variables
		string _Name = null;
		protected DPITaskStatus _Status;
		private string _ID;
		private int _Priority;
		private int _Address;
		#endregion Member Variables


		#region Public Methods

		/// <summary>
		/// This is default task constructor which takes one parameter
		/// </summary>
		/// <param name="taskName"> Name of the task</param>
		public  DPITask( string taskName)
		{ 
			_Name = string.Empty;
			// new Guid() is the all-zero value, so every task starts with the same ID until Start
			// assigns a fresh one.
			Guid localGuid = new Guid();
			_ID = localGuid.ToString();
			// Tasks default to the fourth priority level and address zero.
			_Priority = (int)eTASK_PRIORITY.PRIORITY_LEVEL4;
			_Address = 0;
			_Name = taskName;
		}

		#region Public Methods
		/// <summary>
		/// This method starts the thread execution.
		/// </summary>
		/// <returns></returns>
		public virtual bool Start()
		{ 
			// Each Start gives the task a new ID, so an ID read before starting no longer matches
			// afterwards.
			_ID = Guid.NewGuid().ToString();		
			return( true );
		}

		/// <summary>
		/// This method stops thread execution.
		/// </summary>
		/// <returns></returns>
		public virtual bool Stop()
		{	
			// Stop, Resume, Pause and Abort only record the status; they drive no thread here.
			_Status = DPITaskStatus.Stoped;
			return( true );
		}

		/// <summary>
		/// This method resumes thread execution.
		/// </summary>
		public virtual void Resume()
		{	
			_Status = DPITaskStatus.InProgress;
		}

		/// <summary>
		/// This method pauses the task.
		/// </summary>
		public virtual void Pause()
		{	
			_Status = DPITaskStatus.Paused;
		}

		public virtual void Abort()
		{
			_Status = DPITaskStatus.Aborted;
		}
 
		#endregion  Public Methods

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get{return _Name;}
			set{_Name = value;}
		}

		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		public DPITaskStatus Status
		{
			get{return _Status;}
			set{_Status = value;}
		}

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		/// <value>The ID.</value>
		public string ID
		{
			get{return _ID;}
			set{_ID = value;}
		}

		/// <summary>
		/// Gets or sets the priority.
		/// </summary>
		/// <value>The priority.</value>
		public int Priority
		{
			get{return(_Priority);}
			set{_Priority = value;}
		}
	
		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		/// <value>The address.</value>
		public int Address
		{
			get{return(_Address);}
			set{_Address = value;}
		}

		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <returns></returns>
		public virtual object GetData()
		{
			return null;
		}

		public virtual void Dispose()
		{
		}

		/// <summary>
		/// This always returns Pending regardless of the Status property.
		/// </summary>
		public virtual DPITaskStatus GetTaskStatus()
		{
			return SOLRELIO.Common.DPITaskStatus.Pending;
		}
		#endregion Public Methods
	}
}
