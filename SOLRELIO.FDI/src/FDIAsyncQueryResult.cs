namespace SOLRELIO.FDI
{
    using SOLRELIO.Network;

    /// <summary>
    /// FDI AsyncQuery Result
    /// </summary>
    /// <remarks>
    /// FDI AsyncQuery Result
    /// </remarks>
    public class FDIAsyncQueryResult : AsyncQueryResult
    {
        /// <summary>
        /// Gets or sets the client group.
        /// </summary>
        /// <value>
        /// The client group.
        /// </value>
        public ClientGroup ClientGroup
        {
            // Set only on a successful read; it stays null after a read exception and is never set
            // by writes.
            get;
            set;
        }
    }
}
