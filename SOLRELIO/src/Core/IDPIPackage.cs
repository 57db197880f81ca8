using System.IO;

namespace SOLRELIO.Core
{
    /// <summary>
    /// The package the program is installed in (implemented by <see cref="DPIPackage"/>).
    /// </summary>
    public interface IDPIPackage
    {
        string AppplicationPath { get; set; }

        Stream GetFileStream(string resourceName);

        /// <summary>
        /// Gives the absolute path of a file named relative to the package folder.
        /// </summary>
        string GetFileAbsoultePath(string resourcePath);
    }
}
