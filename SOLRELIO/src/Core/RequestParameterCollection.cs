using System.Collections.Generic;
using SOLRELIO.Common;
using SOLRELIO.Client;
using C5;
namespace SOLRELIO.Core
{
    /// <summary>
    /// Ordered list of parameters making up a request message.
    /// </summary>
    public class RequestParameterCollection : List<IParameter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequestParameterCollection"/> class.
        /// </summary>
        public RequestParameterCollection()
            : base() { }
    }
}
