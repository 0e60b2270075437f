namespace BestHTTP
{
    /// <summary>
    /// Describes a HTTP method. For more information: https://developer.mozilla.org/en-US/docs/Web/HTTP/Methods
    /// </summary>
    public enum HTTPMethods : byte
    {
        /// <summary>
        /// Stored as a byte, so reordering members changes their numeric values.
        /// </summary>
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch,
        Merge,
        Options
    }
}
