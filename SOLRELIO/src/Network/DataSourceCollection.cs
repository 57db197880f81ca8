/*
 * Keeps data sources keyed by their DeviceID, so adding a second source with the same DeviceID
 * throws.
 */
using System.Collections.ObjectModel;


namespace SOLRELIO.Network
{
	/// <summary>
	/// Summary description for Protocol.DataSourceCollection.
	/// </summary>

	public class DataSourceCollection : KeyedCollection<string, SOLRELIO.Network.IDataSource>
	{
		protected override string GetKeyForItem(SOLRELIO.Network.IDataSource dataSource)
		{
			return dataSource.DeviceID;
		}
	}
}
