/*
 * Data source holding a DD configuration and its paths, initialized from an IChannel.
 */
using SOLRELIO.Network;

namespace SOLRELIO.FDI
{
    public interface IFDIDataSource : IDataSource
    {
        DDConfiguration DDConfiguration { get; set; }

        string ConfigurationPath { get; set; }

        string DDConfigurationPath { get; set; }

        void Initialize(IChannel channelMaster);
    }
}
