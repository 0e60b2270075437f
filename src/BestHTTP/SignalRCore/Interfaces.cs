/*
 * Pluggable parts of the SignalR Core client. An authentication provider reports through
 * IsPreAuthRequired whether it is needed first, reports success or failure through events, and can
 * adjust each request and URI. An encoder converts values to text or bytes and back. A protocol
 * bound to a HubConnection parses incoming data into Message lists and encodes outgoing ones, and
 * a transport is started, closed and given byte buffers while reporting its old and new states.
 */
using System;
using System.Collections.Generic;

using BestHTTP.SignalRCore.Messages;

namespace BestHTTP.SignalRCore
{
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);

    public interface IAuthenticationProvider
    {
        bool IsPreAuthRequired { get; }

        event OnAuthenticationSuccededDelegate OnAuthenticationSucceded;
        event OnAuthenticationFailedDelegate OnAuthenticationFailed;

        void StartAuthentication();
        void PrepareRequest(HTTPRequest request);
        Uri PrepareUri(Uri uri);
    }

    public interface IEncoder
    {
        string Name { get; }

        string EncodeAsText<T>(T value);
        T DecodeAs<T>(string text);
        byte[] EncodeAsBinary<T>(T value);
        T DecodeAs<T>(byte[] data);
        object ConvertTo(Type toType, object obj);
    }

    public interface IProtocol
    {
        TransferModes Type { get; }
        IEncoder Encoder { get; }
        HubConnection Connection { get; set; }

        /// <summary>
        /// messages is passed by ref, so an implementation may replace the caller's list as well as
        /// add to it.
        /// </summary>
        void ParseMessages(string data, ref List<Message> messages);
        void ParseMessages(byte[] data, ref List<Message> messages);
        byte[] EncodeMessage(Message message);
        object[] GetRealArguments(Type[] argTypes, object[] arguments);
        object ConvertTo(Type toType, object obj);
    }

    public interface ITransport
    {
        TransferModes TransferMode { get; }
        TransportTypes TransportType { get; }
        TransportStates State { get; }
        string ErrorReason { get; }

        event Action<TransportStates, TransportStates> OnStateChanged;

        void StartConnect();
        void StartClose();
        void Send(byte[] buffer);
    }
}
