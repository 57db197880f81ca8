namespace SOLRELIO.Windows
{
    /// <summary>
    /// A node of the network topology (implemented by <see cref="Node"/>).
    /// </summary>
    public interface INode
    {
        string Name { get; set; }
        string ComPort { get; set; }
        int Address { get; set; }
    }
}
