/*
 * Argument checks that throw at once when a value is null, empty, or missing an expected
 * dictionary key, and return silently when it passes. The string and collection checks run the
 * null check first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SOLRELIO.Util
{
	/// <summary>
	/// Summary description for Guard.
	/// </summary>
	public static class Guard
	{
		public static void ArgumentNotNull( object argumentValue, string argumentName )
		{
			if (argumentValue == null )
			{
				throw new ArgumentNullException( argumentName );
			}
		}

		public static void ArgumentNotNullOrEmptyString( string argumentValue, string argumentName )
		{
			ArgumentNotNull( argumentValue, argumentName );
			// Null was already rejected above with ArgumentNullException, so only a zero-length
			// string fails here and whitespace passes.
			if (argumentValue.Length == 0)
			{
				throw new ArgumentException( argumentName );
			}
		}

		/// <summary>
		/// Same check and same exceptions as ArgumentNotNullOrEmptyString.
		/// </summary>
		public static void StringNotNullOrEmpty( string argumentValue, string argumentName )
		{
			ArgumentNotNull( argumentValue, argumentName );
			if (argumentValue.Length == 0)
			{
				throw new ArgumentException( argumentName );
			}
		}

		public static void CollectionNotNullOrEmpty( ICollection argumentValue, string argumentName )
		{
			ArgumentNotNull( argumentValue, argumentName );
			if (argumentValue.Count == 0)
			{
				throw new ArgumentException( argumentName );
			}
		}

		public static void ExpectedKeyPresentInDictionary( IDictionary argumentValue, string argumentName, object expectedKey)
		{
			if( ! argumentValue.Contains(expectedKey) )
			{
				throw new KeyNotFoundException("The key " + expectedKey.ToString() + "Is not present in " + argumentName + " dictionary");
			}
		}

		public static void ExpectedKeysPresentInDictionary( IDictionary argumentValue, string argumentName, object[] expectedKeys )
		{
			// Keys are checked in order, and the first missing one throws, so any keys after it go
			// unchecked.
			foreach( object expectedKey in expectedKeys )
			{
				ExpectedKeyPresentInDictionary( argumentValue, argumentName, expectedKey);
			}
		}
	}
}
