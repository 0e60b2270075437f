using System;
using System.Collections.Generic;

using BestHTTP.Logger;

namespace BestHTTP
{
    /// <summary>
    /// Delegate type for OnHeaderEnumeration event.
    /// </summary>
    public delegate void OnHeaderEnumerationDelegate(string headerName, List<string> values);


}
