// Interface of the SOLRELIO framework, written from its callers and its implementation.

namespace SOLRELIO.Core
{
    /// <summary>
    /// A device command (implemented by <see cref="Command"/>).
    /// </summary>
    public interface ICommand
    {
    }
}
