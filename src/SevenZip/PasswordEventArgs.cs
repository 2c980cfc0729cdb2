using System;

namespace SevenZip
{
    /// <summary>
    /// The password event arguments.
    /// </summary>
    public class PasswordEventArgs : EventArgs
    {
        /// <summary>
        /// The only password event argument.
        /// </summary>
        public string Password;
    }
}
