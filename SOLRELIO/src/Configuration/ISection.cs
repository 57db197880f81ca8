namespace SOLRELIO.Configuration
{
    /// <summary>
    /// A section of a configuration (base class <see cref="Section"/>).
    /// </summary>
    public interface ISection : IConfigurationElement
    {
    }
}
