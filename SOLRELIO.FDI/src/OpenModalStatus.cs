namespace SOLRELIO.FDI
{
    public enum OpenModalStatus
    {
        /// <summary>
        /// Default value, meaning no dialog state has been reported yet.
        /// </summary>
        NoStatus,
        /// <summary>
        /// The modal dialog was opened
        /// </summary>
        Open,
        /// <summary>
        /// An error occured
        /// </summary>
        Error,
        /// <summary>
        /// The dialog was closed
        /// </summary>
        Closed
    }
}
