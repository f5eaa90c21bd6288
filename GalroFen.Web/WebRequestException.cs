using System;

namespace GalroFen.Web
{
    /// <summary>
    /// The one exception type of the web requests: a request that failed or that the service refused.
    /// </summary>
    public class WebRequestException : Exception
    {
        public WebRequestException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
