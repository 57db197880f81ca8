using System;

namespace SOLRELIO.Configuration
{
	/// <summary>
	/// Allows to define an element with a fixed type
	/// </summary>
	[Serializable]
	public class ElementTypeDefinition: ElementDefinition
	{
		/// <summary>
		/// Holds the fixed type an element of this definition is created as.
		/// </summary>
		private Type _targetType;

		/// <summary>
		/// TargetType is the type of the element to define
		/// </summary>
		public Type TargetType
		{
			get{ return _targetType;}
			set{ _targetType = value;}
		}
	}
}
