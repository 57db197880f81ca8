using SOLRELIO.Common;
using SOLRELIO.UI;

namespace SOLRELIO.Core
{
    /// <summary>
    /// An application of the framework: its container, package and device registry (implemented by <see cref="DPIApplication"/>).
    /// </summary>
    public interface IDPIApplication
    {
        IDPIContainer Container { get; set; }
        IDPIPackage Package { get; set; }
        DeviceRegistry DeviceRegistry { get; set; }
    }
}
