/*
 * Pairs a read response with the device it came from, so subscription handlers know which device
 * produced the values.
 */
using SOLRELIO.Network;

namespace SOLRELIO.Client
{
    public class SubscriptionEvent : ResultValueItemsEventArgs
    {
        private IDevice _Device;
        public IDevice Device 
        {
            get
            {
                return _Device;
            }
        }

        public SubscriptionEvent( ReadResponse response,IDevice device )
            : base( response )
        {
            _Device = device;
        }
    }
}
