namespace BestHTTP.Decompression.Zlib
{

    /// <summary>
    /// An enum to specify the desired strategy for data compression.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default strategy is probably the best one for normal data.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The <c>Filtered</c> strategy is intended to be used most effectively with data produced by a
        /// filter or predictor.  Filtered data consists mostly of small values with a somewhat
        /// random distribution.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Using <c>HuffmanOnly</c> will force the compressor to do Huffman encoding only, with no
        /// string matching.
        /// </summary>
        HuffmanOnly = 2,
    }

    /// <summary>
    /// An enum to specify the desired level of compression for an instance of <c>ZlibCodec</c>.
    /// </summary>
    public enum CompressionLevel
    {
        /// <summary>
        /// None means that the data will be simply stored, with no change at all.
        /// If you are producing ZIPs for use on Mac OSX, be aware that archives produced with CompressionLevel.None
        /// cannot be opened with the default zip reader on OSX. You should use still use a reader like
        /// the one described here: http://www.tildesoft.com/index.php?page=info/sharpziplib for managing
        /// zip files with the OPC archives.
        /// </summary>
        None= 0,
        /// <summary>
        /// Same as None.
        /// </summary>
        Level0 = 0,

        /// <summary>
        /// The fastest but least effective compression.
        /// </summary>
        BestSpeed = 1,

        /// <summary>
        /// A synonym for <see cref="BestSpeed"/>.
        /// </summary>
        Level1 = 1,

        /// <summary>
        /// Level2 through Level5 sit between BestSpeed and Default and have no alias. Several names
        /// here share a value, such as None and Level0 at 0, or Level9 and BestCompression at 9.
        /// Converting a value back to text may therefore give either name, so compare values rather
        /// than names.
        /// </summary>
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,

        /// <summary>
        /// The default compression level, with a good balance of speed and compression efficiency.
        /// </summary>
        Default = 6,
        /// <summary>
        /// A synonym for <see cref="Default"/>.
        /// </summary>
        Level6 = 6,

        /// <summary>
        /// Levels 7 and 8 sit between Default and BestCompression. Each step up gives a smaller
        /// output for more time.
        /// </summary>
        Level7 = 7,

        Level8 = 8,
        /// <summary>
        /// Same as <see cref="BestCompression"/>.
        /// </summary>
        Level9 = 9,

        /// <summary>
        /// A synonym for <see cref="Level9"/>.
        /// </summary>
        BestCompression = 9,
    }


    /// <summary>
    /// An enum to specify the direction of transcoding - whether to compress or decompress.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Used to specify that the stream should compress the data.
        /// </summary>
        Compress = 0,
        /// <summary>
        /// Used to specify that the stream should decompress the data.
        /// </summary>
        Decompress = 1,
    }

}
