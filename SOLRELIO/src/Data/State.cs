namespace SOLRELIO.Data
{
    /// <summary>
    /// State of a <see cref="ProtocolSetting"/>.
    /// </summary>
    public enum State
    {
    }
}
