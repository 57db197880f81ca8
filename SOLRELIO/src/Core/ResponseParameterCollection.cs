using System.Collections.Generic;
using SOLRELIO.Common;
using SOLRELIO.Client;
using C5;
namespace SOLRELIO.Core
{
    /// <summary>
    /// Collection of response parameters of a Response Message.
    /// </summary>
    /// <remarks></remarks>
    public class ResponseParameterCollection : List<IParameter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseParameterCollection"/> class.
        /// </summary>
        public ResponseParameterCollection()
            : base() { }
    }
}
