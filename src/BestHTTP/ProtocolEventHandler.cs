/*
 * Callback types for request events, covering header sending, redirection, download and upload
 * progress, and completion, plus the protocols a request can use. Progress counts are passed as
 * long values.
 */
using System;

namespace BestHTTP
{
    /// <summary>
    /// Delegate type for OnBeforeHeaderSend events.
    /// </summary>
    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    /// <summary>
    /// The bool result lets the handler report a decision about following redirectUri.
    /// </summary>
    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest req, HTTPResponse resp, Uri redirectUri);

    public delegate void OnDownloadProgressDelegate(HTTPRequest req, long downloaded, long downloadLength);

    public delegate void OnRequestFinishedDelegate(HTTPRequest req, HTTPResponse resp);

    public delegate void OnUploadProgressDelegate(HTTPRequest req, long uploaded, long uploadLength);

    public enum SupportedProtocols
    {
        Unknown,
        HTTP,
        WebSocket,
        ServerSentEvents
    }
}
