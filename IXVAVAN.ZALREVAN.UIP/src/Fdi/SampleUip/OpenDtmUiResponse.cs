using SOLRELIO.FDI;
using Fdi.Frame;

namespace Fdi.SampleUip
{
    /// <summary>
    /// Open DTM UI response.
    /// </summary>
    public class OpenDtmUiResponse:Response
    {
        /// <summary>
        /// Gets or sets the variable for InvokeId.
        /// </summary>
        public InvokeId InvokeId { get; set; }
    }

    /// <summary>
    /// Open DTM UI Modal response.
    /// </summary>
    public class OpenDtmUiModalResponse : Response
    {
    }

    /// <summary>
    /// Close DTM UI response.
    /// </summary>
    public class CloseDtmUiResponse : Response
    {
    }
}
