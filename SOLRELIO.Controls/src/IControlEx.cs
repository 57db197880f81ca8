using SOLRELIO.UI;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// IControlEx
    /// </summary>
    public interface IControlEx
    {
        /// <summary>
        /// Parent Container
        /// </summary>
        IDPIContainer Container { get; set; }        
    }
}
