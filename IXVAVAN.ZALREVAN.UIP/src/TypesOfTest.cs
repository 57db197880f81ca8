using System;

namespace IXVAVAN.ZALREVAN.UIP
{
	/// <summary>
	/// This class is responsible for containing list of type of tests available in View
	/// </summary>
	public class TypesOfTest
	{
		public const String VALVESIGNATURE = "ValveSignatureTest";
		public const String STEPRESPONSE = "StepResponseTest";
		public const String SPEEDOVERPOSITION = "SpeedOverPositionTest";
		/// <summary>
		/// The string value is matched elsewhere as it stands, so changing its spelling would break
		/// that match.
		/// </summary>
		public const String LEAKAGE = "LekageTest";
		public const String VALVESEAT = "ValveSeatTest";
	}
}
