using System;

namespace SevenZip
{
    /// <summary>
    /// The exception event arguments.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the current exception object.
        /// </summary>
        public Exception Exception;
        /// <summary>
        /// Gets or sets boolean indicationg wether to retry an opertaion.
        /// </summary>
        public bool Retry;
    }
}
