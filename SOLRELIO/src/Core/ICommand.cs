namespace SOLRELIO.Core
{
    /// <summary>
    /// A device command (implemented by <see cref="Command"/>).
    /// </summary>
    public interface ICommand
    {
    }
}
