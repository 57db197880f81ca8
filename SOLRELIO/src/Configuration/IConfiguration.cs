using System;

namespace SOLRELIO.Configuration
{
    /// <summary>
    /// A configuration loaded from XML files (implemented by <see cref="Configuration"/>).
    /// </summary>
    public interface IConfiguration : IConfigurationElement
    {
        bool Load(string configurationFilePath);
        void AddSection(Section section);
        Section GetSection(string sectionName);
        bool HasSection(string sectionName);
    }
}
