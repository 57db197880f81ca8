// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the list type the host uses for every collection argument and result.
using System;
using System.Collections.Generic;

namespace Fdi
{
    /// <summary>
    /// List used by the FDI host for collections of specifiers, results and action items.
    /// The callers use Add, Count, the indexer, Contains, Remove and enumeration.
    /// </summary>
    /// <typeparam name="T">Type of the elements.</typeparam>
    [Serializable]
    public class FdiList<T> : List<T>
    {
    }
}
