using System;
using System.Net.NetworkInformation;

namespace SFAdministrationTool
{
    /// <summary>
    /// Reachability test of a host by ping.
    /// </summary>
    public class TorvidexPing
    {
        public const int TIMEOUT = 1000;

        /// <summary>
        /// True when the host answers within TIMEOUT milliseconds; false on no answer or a name
        /// that cannot be resolved.
        /// </summary>
        public static bool TryConnect(string host)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    PingReply reply = ping.Send(host, TIMEOUT);
                    return reply.Status == IPStatus.Success;
                }
            }
            catch (Exception e)
            {
                TraceLog.GetTrace().TraceException(e);
                return false;
            }
        }
    }
}
