namespace SOLRELIO.Core
{
    /// <summary>
    /// Status of the value a data item shows.
    /// </summary>
    public enum IOStatus
    {
        Good,
        Edit,
        Error,
        OnDynamicRead
    }
}
