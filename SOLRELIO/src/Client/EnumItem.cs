/*
 * Represents one named value of an enumeration, with display text, a link to its definition and
 * change notification for visibility. Identity rests on Name alone: Equals, GetHashCode and
 * CompareTo compare only names, so two items with equal names but different values or text count
 * as the same item. ToString shows Text rather than Name.
 */
using System;

namespace SOLRELIO.Client
{
	public class EnumItem : SOLRELIO.Core.DPIBase, IComparable
	{
		private string name;
		protected object value;
		private string text;
		private SOLRELIO.Common.EnumItemDefinition enumItemDefinition;
		/// <summary>
		/// Exposed as CurrentItem; every constructor sets it to false.
		/// </summary>
		private bool _isCurrentItem;

		public EnumItem()
		{
			CurrentItem = false;
		}

		public EnumItem(string name, object value)
		{
			Name = name;
			Value = value;
			CurrentItem = false;
		}

		public EnumItem(string name, object value, string text): this(name, value)
		{ 
			Text = text;
			CurrentItem = false; 
		}
        
		public SOLRELIO.Common.EnumItemDefinition EnumItemDefinition{get{return enumItemDefinition;} set{enumItemDefinition =value;} }

		public string Name{get{ return name; } set{ name = value; }}
        
		public object Value{get{ return this.value; } set { this.value = value; }}
        
		public string Text{ get{ return text; } set{ text = value; }}

		public bool CurrentItem { get{return _isCurrentItem;} set{ _isCurrentItem = value;}}

		
		/// <summary>
		/// Starts true; only the Visible setter raises PropertyChanged, the other properties change
		/// silently.
		/// </summary>
		private bool _Visible = true;

		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				_Visible = value;
				OnPropertyChanged("Visible");
			}
		}

		public override bool Equals(object obj)
		{
			EnumItem item = obj as EnumItem;
			if (item == null) return false;
			else if (item.Name == this.Name) {
				return true;
			}
			
			return false;
		}

		public override int GetHashCode()
		{
			// A null Name makes this throw NullReferenceException.
			return this.Name.GetHashCode();
		}

		public override string ToString()
		{
			return this.Text;
		}

		/// <summary>
		/// Gives 0 only for an EnumItem with the same name; every other case, including null or
		/// another type, gives -1, so it separates equal from unequal but gives no sort order.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null) {
				return -1;
			} else if(obj is EnumItem) {
				EnumItem other = obj as EnumItem;
				if(this.Name == other.Name) return 0;
				else return -1;
			}
			return -1;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Drops the definition reference before calling the base disposal.
				this.EnumItemDefinition = null;
			}
			base.Dispose(disposing);
		}
	}
}
