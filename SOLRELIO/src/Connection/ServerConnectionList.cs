/*
 * A plain list of network channels that adds no members.
 */
using System.Collections.Generic;


namespace SOLRELIO.Connection

{
    public class ServerConnectionList : List<INetworkChannel>

    {

    }

}
