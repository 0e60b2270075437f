/*
 * Server message contract: a message type and a Parse method that takes raw data.
 */
using System;

namespace BestHTTP.SignalR.Messages
{
    public interface IServerMessage
    {
        MessageTypes Type { get; }
        void Parse(object data);
    }
}
