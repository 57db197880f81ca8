namespace SOLRELIO.Core
{
    /// <summary>
    /// A parameter of a command (implemented by <see cref="Parameter"/>).
    /// </summary>
    public interface IParameter
    {
        string Name { get; }
        object Value { get; set; }
    }
}
