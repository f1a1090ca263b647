using System;
using System.Diagnostics;

namespace ObleNor.Helpers
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Writes the error to the debug output.
        /// </summary>
        public static void TrackError(this Exception exception)
        {
            Debug.WriteLine(exception);
        }
    }
}
