// Stand-in for BestHTTP's HTTPResponse (not the real BestHTTP library): only the members the game calls.
using System;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse : IDisposable
    {
        private string dataAsText;

        public HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data ?? new byte[0];
        }

        public int StatusCode { get; private set; }

        /// <summary>The HTTP reason phrase.</summary>
        public string Message { get; private set; }

        /// <summary>True for a 2xx status.</summary>
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }

        /// <summary>The body bytes (null after Dispose).</summary>
        public byte[] Data { get; private set; }

        /// <summary>The body decoded as UTF-8 ("" for an empty body).</summary>
        public string DataAsText
        {
            get
            {
                if (Data == null) return string.Empty;
                if (dataAsText == null) dataAsText = Encoding.UTF8.GetString(Data);
                return dataAsText;
            }
        }

        public void Dispose()
        {
            Data = null;
            dataAsText = null;
        }
    }
}
