namespace SOLRELIO.UI
{
    /// <summary>
    /// A task of the framework (implemented by <see cref="DPITask"/>).
    /// </summary>
    public interface IDPITask
    {
    }
}
