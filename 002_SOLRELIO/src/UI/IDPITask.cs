// Interface of the SOLRELIO framework, written from its callers and its implementation.

namespace SOLRELIO.UI
{
    /// <summary>
    /// A task of the framework (implemented by <see cref="DPITask"/>).
    /// </summary>
    public interface IDPITask
    {
    }
}
