namespace SOLRELIO.Windows
{
    /// <summary>
    /// Kind of a <see cref="Node"/>.
    /// </summary>
    public enum NodeTypes
    {
        Computer,
        ComPort,
        Protocol,
        Device
    }
}
