// State of a protocol setting of the SOLRELIO framework, written from its callers.
namespace SOLRELIO.Data
{
    /// <summary>
    /// State of a <see cref="ProtocolSetting"/>.
    /// </summary>
    public enum State
    {
    }
}
