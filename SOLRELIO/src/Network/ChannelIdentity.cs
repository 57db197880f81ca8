/*
 * Exposes a read-only unique key; only derived classes can assign it or the hash key.
 */
using SOLRELIO.Common;

namespace SOLRELIO.Network
{
    public class ChannelIdentity
    {
        protected int _HashKey;
        protected string _UniqueKey;

        public string UniqueKey
        {
            get { return _UniqueKey; }
        }
    }
}
