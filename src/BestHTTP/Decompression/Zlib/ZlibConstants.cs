namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Window bits of 15 mean a window of 2^15 = 32768 bytes. Return codes are zero or positive on
    /// success and negative on fatal errors, matching zlib's codes. The working buffer defaults to
    /// 16384 bytes and may not go below 1024.
    /// </summary>
    public static class ZlibConstants
    {
        /// <summary>
        /// Maximum value for the window bits parameter.
        /// </summary>
        public const int WindowBitsMax = 15;

        /// <summary>
        /// The default value for the window bits parameter.
        /// </summary>
        public const int WindowBitsDefault = 15;

        /// <summary> indicates everything is A-OK. </summary>
        public const int Z_OK = 0;

        /// <summary> Indicates the end of the compressed data has been reached. </summary>
        public const int Z_STREAM_END = 1;

        /// <summary> Indicates a need for a preset dictionary.  This return code
        /// is not an error.</summary>
        public const int Z_NEED_DICT = 2;

        /// <summary> indicates an inconsistency in the stream, fatal error. </summary>
        public const int Z_STREAM_ERROR = -2;

        /// <summary> indicates an error in the input data, fatal error. </summary>
        public const int Z_DATA_ERROR = -3;

        /// <summary> Indicates an internal error, fatal error. </summary>
        public const int Z_BUF_ERROR = -5;

        /// <summary>
        /// The size of the working buffer used in the ZlibCodec class.  Defaults to 16k.
        /// </summary>
        public const int WorkingBufferSizeDefault = 16384;

        /// <summary>
        /// The minimum size of the working buffer used in the ZlibCodec class.  Currently
        /// it is 1024 bytes.
        /// </summary>
        public const int WorkingBufferSizeMin = 1024;
    }
}
