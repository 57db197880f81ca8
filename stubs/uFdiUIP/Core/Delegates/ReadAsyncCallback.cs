// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the callback of an asynchronous read.
using uFdiUIP.Core.Common;
using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.Delegates
{
    /// <summary>Receives the results of an asynchronous read, one per read specifier.</summary>
    /// <param name="readResponse">The results.</param>
    public delegate void ReadAsyncCallback(DpiList<ReadResult> readResponse);
}
