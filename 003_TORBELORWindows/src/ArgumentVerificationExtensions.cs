using System;

namespace TORBELOR.Windows
{
    public static class ArgumentVerificationExtensions
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> for the named argument when it is null.
        /// </summary>
        public static void TestNotNull(this object argument, string argumentName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
