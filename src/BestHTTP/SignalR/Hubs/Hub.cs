/*
 * Hub method-call callbacks: one receives the MethodCallMessage, the other the method name and its
 * params arguments.
 */
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);
    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);
}
