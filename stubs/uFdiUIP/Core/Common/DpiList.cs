// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the list type of read specifiers and results.
using System.Collections.Generic;

namespace uFdiUIP.Core.Common
{
    /// <summary>List of read specifiers and results (the callers use Add, Count, Find and enumeration).</summary>
    /// <typeparam name="T">Type of the elements.</typeparam>
    public class DpiList<T> : List<T>
    {
    }
}
