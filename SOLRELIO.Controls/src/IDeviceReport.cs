using SOLRELIO.Network;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// IDeviceReport interface
    /// </summary>
    public interface IDeviceReport
    {
        /// <summary>
        /// Device Property
        /// </summary>
        IDevice Device { get; set; }

        /// <summary>
        /// Process Call
        /// </summary>
        void Process();

        /// <summary>
        /// Prepare to compute before printing process
        /// </summary>
        /// <returns>False if no data to print</returns>
        bool PrepareToOutput();

        /// <summary>
        /// Print Call
        /// </summary>
        void Output();

        /// <summary>
        /// Cleanup other resources
        /// </summary>
        void Cleanup();
    }
}
