namespace BestHTTP.Decompression.Zlib
{
    enum ZlibStreamFlavour
    {
        /// <summary>
        /// The values start at 1950. An uninitialised value is 0, which matches no flavour.
        /// </summary>
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }

    enum DeflateFlushMode
    {
        NeedMore = 0,	// The data is not compressible (or at least not compressible as needed)
        BlockDone = 1,	// A single block deflated into the output buffer
        FinishStarted = 2,	// finish started, need only more output at next deflate
        FinishDone = 3	// finish done, accept no more input or output
    }

    enum DeflateStrategy : int
    {
        Store = 0,
        Fast = 1,
        Slow = 2
    }
}
