using System;
using System.Linq;
using System.Collections.Generic;
using SOLRELIO.Util;

namespace SOLRELIO.Common
{
    /// <summary>
    /// A collection of DiagnosticInfo objects.
    /// </summary>
    public class DiagnosticInfoCollection : List<DiagnosticInfo>, ICloneable
    {
        //============================================================================
        // Constructors

        /// <summary>
        /// Initializes the object the default values.
        /// </summary>
        public DiagnosticInfoCollection() : base(){}

        /// <summary>
        /// Construcst the collection from an IEnumerable.
        /// </summary>
        /// <param name="collection">Enumerable of diagnostic info objects.</param>
        public DiagnosticInfoCollection(IEnumerable<DiagnosticInfo> collection)
            : base(collection) {}

        /// <summary>
        /// Constructs the collection from specified capacity.
        /// </summary>
        /// <param name="capacity">Number of items in the collection.</param>
        public DiagnosticInfoCollection(int capacity)
            : base(capacity) {}
        //============================================================================
        // Operators
        /// <summary>
        /// Converts array to DiagnosticInfoCollection.
        /// </summary>
        /// <remarks>
        /// This implicit conversion is provided as a convenience to the application. Care must be taken
        /// to not cause unnecessary memory allocations by converting between arrays and collections
        /// on every service call.
        /// </remarks>
        public static implicit operator DiagnosticInfoCollection(DiagnosticInfo[] values)
        {
            Guard.ArgumentNotNull(values, "values");

            // Each conversion allocates a new list and copies the array elements into it.
            return ToDiagnosticInfoCollection(values);
        }

        /// <summary>
        /// Converts array to DiagnosticInfoCollection.
        /// </summary>
        public static DiagnosticInfoCollection ToDiagnosticInfoCollection(DiagnosticInfo[] values)
        {
            Guard.ArgumentNotNull(values, "values");
            if (values != null)
            {
                return new DiagnosticInfoCollection(values);
            }

            return new DiagnosticInfoCollection();
        }
        //============================================================================
        // ICloneable Members

        /// <summary>
        /// Makes a copy of the collection.
        /// </summary>
        public object Clone()
        {
            // Shallow copy: the list is new, but it holds the same DiagnosticInfo objects.
            return new DiagnosticInfoCollection(this);
        }
    }
}
