using System;
using System.Windows;

using SOLRELIO.UI;
using System.Windows.Controls;

namespace SOLRELIO.Common
{
	// Defines a figure of upload download unit

#region UpDownItemDefinition
	[Serializable]
	public class UpDownItemDefinition : Configuration.ElementDefinition
	{

	}
#endregion UpDownItemDefinition

#region ItemValueDefinition
	[Serializable]
	public class ItemValueDefinition : Configuration.ElementDefinition
	{

	}
#endregion ItemValueDefinition

#region IndexItemDefintion
	[Serializable]
	public class IndexItemDefintion : ItemValueDefinition
	{

	}
#endregion IndexItemDefintion

#region LinearIndexItemDefintion
	[Serializable]
	public class LinearIndexItemDefintion : IndexItemDefintion
	{

	}
#endregion LinearIndexItemDefintion

#region MatrixIndexItemDefintion
	[Serializable]
	public class MatrixIndexItemDefintion : IndexItemDefintion
	{
	}
#endregion MatrixIndexItemDefintion

#region UpDownItemOrderDefinition
	[Serializable]
	public class UpDownItemOrderDefinition : Configuration.ElementDefinition
	{
		int _uploadOrder;
		int _downloadOrder;

		/// <summary>
		/// uploadOrder and downloadOrder are read from the XML attributes of the same names.
		/// </summary>
		[Configuration.ConfigXMLField("uploadOrder")]
		public int UploadOrder
		{
			get{return _uploadOrder;}
			set{_uploadOrder = value;}
		}

		[Configuration.ConfigXMLField("downloadOrder")]
		public int DownloadOrder
		{
			get{return _downloadOrder;}
			set{_downloadOrder = value;}
		}
	}
#endregion UpDownItemOrderDefinition

#region ControlStates
	[Serializable]
	public class StatesDefinition : Configuration.ElementDefinition
	{

	}
#endregion ControlStates

#region ControlState
	/// <summary>
	/// Class defining a state of a Control.
	/// </summary>
	[Serializable]
	public class StateDefinition : Configuration.ElementDefinition
	{
		/// <summary>
		/// Both flags start false so a state that never sets enabled or visible can be told apart
		/// from one that sets them to false.
		/// </summary>
		public StateDefinition()
		{
			IsVisibleMentioned = false;
			IsEnableMentioned = false;
		}
		//enabled="true" visible="false" controlType="editbox" enableIf="" visibleIf=""
		bool _Enabled = false;
		/// <summary>
		/// Tracks whether Enabled was ever assigned; a false Enabled alone does not show whether
		/// the XML gave it.
		/// </summary>
		bool isEnableMentioned;
		bool _Visible = false;
		bool isVisibleMentioned;
		string _controlType;
		string _enableIf = string.Empty;
		string _visibleIf = string.Empty;

		/// <summary>
		/// true or false
		/// </summary>
		[Configuration.ConfigXMLField("enabled")]
		public bool Enabled
		{
			get{return _Enabled;}
			// Any assignment, including false, marks enabled as mentioned.
			set{IsEnableMentioned = true;_Enabled= value;}
		}

		/// <summary>
		/// Gets or sets is enable mentioned.
		/// </summary>
		/// <value>Is enable mentioned.</value>
		public bool IsEnableMentioned
		{
			get{return isEnableMentioned;}
			set{isEnableMentioned = value;}
		}

		/// <summary>
		/// true or false
		/// </summary>
		[Configuration.ConfigXMLField("visible")]
		public bool Visible
		{
			get{return _Visible;}
			// Any assignment, including false, marks visible as mentioned.
			set{_Visible = value;IsVisibleMentioned = true;}
		}

		/// <summary>
		/// Gets or sets is visible mentioned.
		/// </summary>
		/// <value>Is visible mentioned.</value>
		public bool IsVisibleMentioned
		{
			get{return isVisibleMentioned;}
			set{isVisibleMentioned = value;}
		}

		/// <summary>
		/// string
		/// </summary>
		[Configuration.ConfigXMLField("controlType")]
		public string ControlType
		{
			get{return _controlType;}
			set{_controlType = value;}
		}

		/// <summary>
		/// The string should have the below format
		/// string(enableConditionName),value(enableConditionValue)
		/// string A,48(this format means that the property should be enabled when A=48)
		/// it is a comma separated string( dont put space in between)
		/// </summary>
		[Configuration.ConfigXMLField("enableIf")]
		public string EnableIf
		{
			get{return _enableIf;}
			set{_enableIf = value;}
		}

		/// <summary>
		/// The string should have the below format
		/// string(visibleConditionName),value(visibleConditionValue)
		/// string A,48(this format means that the property should be visible when A=48)
		/// it is a comma separated string( dont put space in between)
		/// </summary>
		[Configuration.ConfigXMLField("visibleIf")]
		public string VisibleIf
		{
			get{return _visibleIf;}
			set{_visibleIf = value;}
		}

	}
	[Serializable]
	public class ControlStateDefinition : StateDefinition
	{

	}
	[Serializable]
	public class ItemStateDefinition : StateDefinition
	{

	}
#endregion ControlState
}
