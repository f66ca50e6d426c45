/*
 * An exception type that only passes a message, and optionally an inner exception, to the base
 * Exception constructors.
 */
using System;

namespace TORBELOR.WPF.Helper.Exceptions
{
   [Serializable]
    public class ServerPluginException : Exception
    {

        public ServerPluginException(string message)
            : base(message)
        {
        }

        public ServerPluginException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
