/*
 * Log levels stored as bytes, from All (0) to None (5).
 */
using System;

using BestHTTP.PlatformSupport.Memory;

namespace BestHTTP.Logger
{
    public enum Loglevels : byte
    {
        All,
        Information,
        Warning,
        Error,
        Exception,
        None
    }
}
