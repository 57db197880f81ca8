namespace SOLRELIO.Common
{
    /// <summary>
    /// An object that can be printed (implemented by <see cref="SOLRELIO.Data.Variable"/>).
    /// </summary>
    public interface IPrintable
    {
    }
}
