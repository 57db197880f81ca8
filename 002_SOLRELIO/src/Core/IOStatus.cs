// Status of a data item's value in the SOLRELIO framework, written from its callers.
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
