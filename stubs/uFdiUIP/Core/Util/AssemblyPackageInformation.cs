// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// where a plug-in's package is installed.
namespace uFdiUIP.Core.Util
{
    /// <summary>Name, version, key token and folder of a plug-in's package.</summary>
    public class AssemblyPackageInformation
    {
        /// <summary>Describes a package.</summary>
        /// <param name="name">Name of the package.</param>
        /// <param name="version">Version of the package.</param>
        /// <param name="publicKeyToken">Public key token of the package's assemblies.</param>
        /// <param name="path">Folder of the package.</param>
        public AssemblyPackageInformation(string name, string version, string publicKeyToken, string path)
        {
            Path = path;
        }

        /// <summary>Folder of the package.</summary>
        public string Path { get; private set; }
    }
}
