/*
 * Contract for an object that receives heartbeat updates, each carrying a TimeSpan.
 */
using System;

namespace BestHTTP.Extensions
{
    public interface IHeartbeat
    {
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
