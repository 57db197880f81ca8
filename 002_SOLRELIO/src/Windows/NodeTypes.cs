// Node kinds of the network topology of the SOLRELIO framework, written from their callers.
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
