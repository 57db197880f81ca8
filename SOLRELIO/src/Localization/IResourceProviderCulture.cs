namespace SOLRELIO.Localization
{
    /// <summary>
    /// The culture side of a resource provider (implemented by <see cref="ResourceProvider"/>).
    /// </summary>
    public interface IResourceProviderCulture
    {
    }
}
