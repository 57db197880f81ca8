/*
 * Plain data node holding a name, icon name and label; its setters raise no PropertyChanged.
 */
using SOLRELIO.Core;

namespace SOLRELIO.Windows
{
	public class HostNode : DPIBase
	{
		private string _Name;

		public string Name{get{return _Name;} set{_Name = value;}}
		        
		private string _IconName;

		public string IconName{get{return _IconName;}set{_IconName =value;}}

		private string _Label;

		public string Label{get{return _Label;}set{_Label =value;}}
	}
}
