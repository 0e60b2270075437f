// Stand-in for the engine's old download class UnityEngine.WWW (not the real engine), as DownloadMannager uses it.
// It sits with the plug-in stand-ins so that it shares the BestHTTP stand-in's one HttpClient (and its rule that
// accepts the server stand-in's self-signed certificate on loopback only). A real download over HTTP(S); progress is
// updated as the body arrives, and completion (bytes or error) runs on the frame loop through Host.Post.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private volatile bool done;
        private float progressValue;
        private byte[] body;
        private string errorText;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            HttpRequestMessage msg = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) msg.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers) msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
            Task.Run(() => Download(msg));
        }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : progressValue; } }
        /// <summary>Null on success; "404 Not Found"-style for an HTTP error, the failure's message otherwise.</summary>
        public string error { get { return errorText; } }
        public byte[] bytes { get { return body ?? new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public override bool keepWaiting { get { return !done; } }

        private async Task Download(HttpRequestMessage msg)
        {
            byte[] data = null;
            string err = null;
            try
            {
                using (msg)
                using (HttpResponseMessage resp = await BestHTTP.HTTPManager.Client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                using (Stream s = await resp.Content.ReadAsStreamAsync().ConfigureAwait(false))
                using (MemoryStream ms = new MemoryStream())
                {
                    long length = resp.Content.Headers.ContentLength ?? -1;
                    byte[] buffer = new byte[64 * 1024];
                    int read;
                    while ((read = await s.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                        if (length > 0) progressValue = (float)ms.Length / length;
                    }
                    data = ms.ToArray();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + (resp.ReasonPhrase ?? resp.StatusCode.ToString());
                }
            }
            catch (Exception e)
            {
                err = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            Host.Post(() => { body = data; errorText = err; done = true; });
        }

        public void Dispose() { }
    }
}
