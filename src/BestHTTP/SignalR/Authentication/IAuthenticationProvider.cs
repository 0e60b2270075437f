/*
 * Contract for pluggable SignalR authentication. IsPreAuthRequired tells whether it is needed up
 * front and StartAuthentication begins it. Success or failure comes back through events, and
 * PrepareRequest can alter each request by its RequestTypes value.
 */
namespace BestHTTP.SignalR.Authentication
{
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider authProvider);
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider authProvider, string error);

    public interface IAuthenticationProvider
    {
        bool IsPreAuthRequired { get; }

        event OnAuthenticationSuccededDelegate OnAuthenticationSucceded;
        event OnAuthenticationFailedDelegate OnAuthenticationFailed;

        void StartAuthentication();
        void PrepareRequest(HTTPRequest request, RequestTypes type);
    }
}
