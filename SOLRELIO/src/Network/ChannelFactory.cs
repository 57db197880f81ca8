/*
 * Resolves, from a connection's CONNECTION_TYPE, the classes that work over that kind of channel,
 * using the channel definitions in the application's device registry configuration. Channel
 * providers are created once per name and cached in a static map shared by every caller, while
 * device finders and connectors are created anew on each request, each getting the application
 * object in its constructor. GetChannel goes through the cached provider, which then returns or
 * builds the channel itself.
 */
namespace SOLRELIO.Network
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using SOLRELIO.Common;
    using SOLRELIO.Core;
    using SOLRELIO.Util;

    #endregion

    public abstract class ChannelFactory
    {
        #region Public Methods

        /// <summary>
        /// Gets the type of the channel provider.
        /// </summary>
        /// <param name="name">The name.</param>
        public static IChannelProvider GetChannelProvider(string name, IDPIApplication dpiApplication)
        {
            // On a cache miss the definition is looked up and its provider type loaded and created
            // with a parameterless constructor; a null at any step caches nothing, so the next
            // call for that name tries the whole lookup again.
            if (!_ChannelProviderMap.ContainsKey(name))
            {
                ChannelDefinition channelDefinition = dpiApplication.DeviceRegistry.Configuration.GetChannelDefinition(name);
                if (channelDefinition != null)
                {
                    Type channelType = TypeLoader.LoadType(channelDefinition.ProviderType);
                    if (channelType != null)
                    {
                        // The as cast yields null when the created type does not implement
                        // IChannelProvider, so such a type is never cached.
                        Object channelProvider = Activator.CreateInstance(channelType) as IChannelProvider;
                        if (channelProvider != null)
                            _ChannelProviderMap[name] = (IChannelProvider)channelProvider;
                    }
                }
            }
            if (_ChannelProviderMap.ContainsKey(name))
            {
                return _ChannelProviderMap[name];
            }

            return null;
        }


        public static IChannel GetChannel(OperationContext context,
                                          NamedProperties connectionProperties,
                                          IDPIApplication dpiApplication,
                                          out DiagnosticInfo diagnosticInfo)
        {
            // Set to null first so the out parameter is assigned on every path; a missing
            // CONNECTION_TYPE or unresolved provider returns null with no diagnostic, and only the
            // provider can fill one in.
            diagnosticInfo = null;
            if (connectionProperties.ContainsKey("CONNECTION_TYPE"))
            {
                String connectionType = connectionProperties["CONNECTION_TYPE"];

                IChannelProvider provider = ChannelFactory.GetChannelProvider(connectionType, dpiApplication);
                if (provider != null)
                {
                    return provider.GetOrCreateChannel(context, connectionProperties, dpiApplication, out diagnosticInfo);
                }

            }
            return null;
        }

        /// <summary>
        /// Returns the device finder class for the specific channel.
        /// </summary>
        public static IDeviceFinder GetDeviceFinder(NamedProperties connectionProperties,
                                                    IDPIApplication dpiApplication)
        {
            IDeviceFinder deviceFinder = null;
            Guard.CollectionNotNullOrEmpty(connectionProperties, "connectionString");

            String connectionType = connectionProperties.GetValueAsString("CONNECTION_TYPE");
            ChannelDefinition channelDefinition = dpiApplication.DeviceRegistry.Configuration.GetChannelDefinition(connectionType);
            if (channelDefinition != null)
            {

                Type type = TypeLoader.LoadType(channelDefinition.DeviceFinderType);
                // A new finder is created on every call rather than cached, through a constructor
                // taking the application object.
                Object instance = Activator.CreateInstance(type, new object[] { dpiApplication }) as IDeviceFinder;
                if (instance != null)
                    deviceFinder = (IDeviceFinder)instance;

            }

            return deviceFinder;
        }

        /// <summary>
        /// Returns the device connector for the specific channel.
        /// </summary>
        public static IDataSourceConnector GetDeviceConnector(NamedProperties connectionProperties,
                                                              IDPIApplication dpiApplication)
        {
            IDataSourceConnector connector = null;
            Guard.CollectionNotNullOrEmpty(connectionProperties, "connectionProperties");

            String connectionType = connectionProperties.GetValueAsString("CONNECTION_TYPE");
            ChannelDefinition channelDefinition = dpiApplication.DeviceRegistry.Configuration.GetChannelDefinition(connectionType);
            if (channelDefinition != null)
            {

                Type type = TypeLoader.LoadType((String)channelDefinition.DeviceConnectorType);
                // If the created object is not an IDataSourceConnector, the as cast leaves
                // connector null, the same result as when no channel definition is found.
                connector = Activator.CreateInstance(type, new object[] { dpiApplication }) as IDataSourceConnector;
                return connector;
            }

            return connector;
        }
        #endregion

        #region Fields

        /// <summary>
        /// Static, so cached providers are shared by all callers for the life of the process;
        /// nothing here removes an entry.
        /// </summary>
        private static Dictionary<string, IChannelProvider> _ChannelProviderMap =
            new Dictionary<string, IChannelProvider>();
        #endregion
    }
}
