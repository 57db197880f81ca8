/*
 * Integer priority levels ordered from Critical 0 to None 4.
 */
namespace SOLRELIO.Core
{
	public class Priorities{
		public const int Critical = 0;
		public const int High = 1;
		public const int Medium = 2;
		public const int Low = 3;
		public const int None = 4;
	}
}
