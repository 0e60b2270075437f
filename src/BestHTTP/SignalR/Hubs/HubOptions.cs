/*
 * Callbacks for the outcome of a client message sent through a hub: a result, a failure or a
 * progress update.
 */
namespace BestHTTP.SignalR.Hubs
{
    public delegate void OnMethodResultDelegate(Hub hub, Messages.ClientMessage msg, BestHTTP.SignalR.Messages.ResultMessage result);
    public delegate void OnMethodFailedDelegate(Hub hub, Messages.ClientMessage msg, BestHTTP.SignalR.Messages.FailureMessage error);
    public delegate void OnMethodProgressDelegate(Hub hub, Messages.ClientMessage msg, BestHTTP.SignalR.Messages.ProgressMessage progress);
}
