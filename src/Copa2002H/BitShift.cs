namespace Copa2002H
{
    public static class BitShift
    {
        /// <summary>
        /// Gira a palavra de lâmpadas de 'len' bits: shift positivo sobe (bit len-1 volta ao 0),
        /// negativo desce (bit 0 volta ao len-1).
        /// </summary>
        public static long mainLed(long leds, int shift, int len)
        {
            long mascara = (1L << len) - 1;
            int n = ((shift % len) + len) % len;
            leds &= mascara;
            return ((leds << n) | (leds >> (len - n))) & mascara;
        }
    }
}
