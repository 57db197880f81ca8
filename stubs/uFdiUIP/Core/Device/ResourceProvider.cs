// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the texts of a device UI by resource key.
namespace uFdiUIP.Core.Device
{
    /// <summary>
    /// The texts of a device UI by resource key. The stand-in holds no package resources: each
    /// key is its own text.
    /// </summary>
    public class ResourceProvider
    {
        /// <summary>Returns the text of a resource key (in the stand-in, the key itself).</summary>
        /// <param name="key">The resource key, for example "res_UpdateList".</param>
        public string GetString(string key)
        {
            return key;
        }
    }
}
