using System.Collections.Concurrent;

using BestHTTP.Logger;
using BestHTTP.PlatformSupport.Memory;

namespace BestHTTP
{
    /// <summary>
    /// This enum describes the state of the Request, and what to do with it in the next update cycle.
    /// </summary>
    public enum HTTPRequestStates
    {
        /// <summary>
        /// Initial state of a newly created request. Requests in this state are considered Free, and can be re-sent.
        /// </summary>
        Initial,

        /// <summary>
        /// Waiting in the RequestQueue
        /// </summary>
        Queued,

        /// <summary>
        /// Currently being processed.
        /// </summary>
        Processing,

        /// <summary>
        /// Succesfully processed.
        /// </summary>
        Finished,

        /// <summary>
        /// We have encountered an error while processing the request.
        /// </summary>
        Error,

        /// <summary>
        /// An unrecoverable error happened.
        /// </summary>
        Aborted,

        /// <summary>
        /// Connection timed out
        /// </summary>
        ConnectionTimedOut,

        /// <summary>
        /// Overall processing of request timed out.
        /// </summary>
        TimedOut
    }
}
