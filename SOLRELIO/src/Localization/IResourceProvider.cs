using System;
using SOLRELIO.Core;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Gives the texts of the current language (implemented by <see cref="ResourceProvider"/>).
    /// </summary>
    public interface IResourceProvider : IDisposable
    {
        IDPIPackage Package { get; set; }

        event LanguageChangedDelegate LanguageChanged;

        bool Load(string resourceFile);
        string GetString(string lookupString);
    }
}
