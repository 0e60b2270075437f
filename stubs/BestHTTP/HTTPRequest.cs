// Stand-in for BestHTTP's HTTPRequest (not the real BestHTTP library): only the members the game
// calls. A GET over one shared System.Net.Http.HttpClient; completion runs on the frame loop.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace BestHTTP
{
    /// <summary>
    /// A GET request. <see cref="Send"/> starts it on a task and returns the request itself, which a
    /// coroutine can yield on (it is an IEnumerator whose MoveNext is true until the request is done).
    /// When the task ends, Response/Exception/State are set, OnProgress is raised and the callback is
    /// called, all through UnityEngine.Host.Post, so on the frame loop.
    /// </summary>
    public class HTTPRequest : IEnumerator
    {
        private readonly OnRequestFinishedDelegate callback;
        private volatile bool isDone;

        public HTTPRequest(Uri uri) : this(uri, null)
        {
        }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            Uri = uri;
            this.callback = callback;
            State = HTTPRequestStates.Initial;
        }

        public Uri Uri { get; private set; }

        /// <summary>Free user data; the request itself never reads it.</summary>
        public object Tag { get; set; }

        /// <summary>Accepted and ignored: HttpClient uses the platform's TLS stack.</summary>
        public bool UseAlternateSSL { get; set; }

        public HTTPRequestStates State { get; private set; }

        /// <summary>Null until the request finished, and null after a transport failure.</summary>
        public HTTPResponse Response { get; private set; }

        /// <summary>Set when the request failed without a response (transport error, timeout).</summary>
        public Exception Exception { get; private set; }

        /// <summary>Raised on the frame loop with (request, bytes downloaded, total length or -1 when unknown).</summary>
        public event OnDownloadProgressDelegate OnProgress;

        /// <summary>True once completion ran on the frame loop (after the callback).</summary>
        public bool IsDone { get { return isDone; } }

        public HTTPRequest Send()
        {
            if (State == HTTPRequestStates.Queued || State == HTTPRequestStates.Processing)
                return this;
            isDone = false;
            Response = null;
            Exception = null;
            State = HTTPRequestStates.Processing;
            Task.Run(RunAsync);
            return this;
        }

        private async Task RunAsync()
        {
            HTTPResponse response = null;
            Exception error = null;
            HTTPRequestStates finalState;
            long downloaded = 0, length = -1;
            try
            {
                using (HttpResponseMessage msg = await HTTPManager.Client
                    .GetAsync(Uri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    length = msg.Content.Headers.ContentLength ?? -1;
                    using (Stream body = await msg.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        byte[] buffer = new byte[64 * 1024];
                        long lastReported = 0;
                        int read;
                        while ((read = await body.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                        {
                            ms.Write(buffer, 0, read);
                            downloaded += read;
                            // Report progress on the frame loop about every 256 KB of a large body.
                            if (downloaded - lastReported >= 256 * 1024)
                            {
                                lastReported = downloaded;
                                long d = downloaded, l = length;
                                UnityEngine.Host.Post(() => RaiseProgress(d, l));
                            }
                        }
                        response = new HTTPResponse((int)msg.StatusCode, msg.ReasonPhrase, ms.ToArray());
                    }
                }
                finalState = HTTPRequestStates.Finished;
            }
            catch (TaskCanceledException e)
            {
                error = new TimeoutException("Request timed out: " + Uri, e);
                finalState = HTTPRequestStates.TimedOut;
            }
            catch (Exception e)
            {
                error = e;
                finalState = HTTPRequestStates.Error;
            }

            long total = length >= 0 ? length : downloaded;
            UnityEngine.Host.Post(() => Complete(response, error, finalState, downloaded, total));
        }

        private void RaiseProgress(long downloaded, long length)
        {
            OnDownloadProgressDelegate handler = OnProgress;
            if (handler != null) handler(this, downloaded, length);
        }

        private void Complete(HTTPResponse response, Exception error, HTTPRequestStates state, long downloaded, long length)
        {
            Response = response;
            Exception = error;
            State = state;
            try
            {
                if (response != null)
                    RaiseProgress(downloaded, length);
                if (callback != null)
                    callback(this, response);
            }
            finally
            {
                isDone = true;
            }
        }

        // IEnumerator: lets `yield return request.Send()` wait in a coroutine until completion ran.
        bool IEnumerator.MoveNext()
        {
            return !isDone;
        }

        object IEnumerator.Current { get { return null; } }

        void IEnumerator.Reset()
        {
        }
    }
}
