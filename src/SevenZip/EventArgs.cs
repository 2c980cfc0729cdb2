using System;

namespace SevenZip
{
    /// <summary>
    /// Archive updated password information
    /// </summary>
    public sealed class ArchivePasswordUpdatedEventArgs : EventArgs
    {
        public ArchivePasswordUpdatedEventArgs()
        {
            NewPassword = "";
            // Without a handler setting Updated, NewPassword is treated as unchanged.
            Updated = false;
        }

        /// <summary>
        /// Set this parameter to true, if you have updated password
        /// </summary>
        public bool Updated { get; set; }

        /// <summary>
        /// Updated archive password
        /// </summary>
        public string NewPassword { get; set; }
    }

    /// <summary>
    /// Getting paasword event information for non-interactive dialog
    /// </summary>
    public sealed class GetArchivePasswordEventArgs : EventArgs
    {
        public GetArchivePasswordEventArgs()
        {
            // Password starts empty rather than null, so readers can use it without a null check.
            Password = "";
            // Cancel starts as false, so a handler that only fills in Password lets processing
            // go on; it stops only when a handler sets Cancel to true.
            Cancel = false;
        }

        /// <summary>
        /// OPTIONAL set this parameter to true to stop current archive processing
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Archive password
        /// </summary>
        public string Password { get; set; }
    }
}
