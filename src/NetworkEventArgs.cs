using System;
using System.Net;

namespace BRANELOR
{
    /// <summary>
    /// Event will be raised when the network is available or
    /// when it's not available
    /// </summary>
    public class NetworkEventArgs : EventArgs
    {
        public IPAddress IPAddress;
        public NetworkEventType EventReason;

        /// <summary>
        /// Leaves IPAddress null and sets the reason to None.
        /// </summary>
        public NetworkEventArgs()
        {
            EventReason = NetworkEventType.None;
        }
        
        public NetworkEventArgs(IPAddress ipAdd, NetworkEventType reason)
        {
            IPAddress = ipAdd;
            EventReason = reason;
        }
    }
}
