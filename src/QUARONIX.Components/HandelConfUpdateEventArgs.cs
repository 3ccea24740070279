using System;

namespace QUARONIX.Components
{
    /// <summary>
    /// Event Arguments for when the Handel configuration path changes (or any
    /// other event in which a view needs to be updated with some information).
    /// </summary>
    public sealed class HandelConfUpdateEventArgs : EventArgs
    {
        /// <value>
        /// True if a configuration file has been loaded. False otherwise.
        /// </value>
        public bool ConfLoaded { get; private set; }

        /// <value>
        /// The path to the new configuration file. Empty if ConfLoaded is false.
        /// </value>
        public string NewConfPath { get; private set; }

        /// <value>
        /// A message (which may be empty) describing a reason for the update.
        /// </value>
        public string Message { get; private set; }

        /// <value>
        /// Returns the Board type (mercury) of the newly updated Handel configuration file.
        /// </value>
        public string BoardType { get; private set; }

        /// <summary>
        /// Constructor for the Configuration Update event arguments.
        /// </summary>
        ///
        /// <param name="confLoaded">
        /// True if a Handel configuration was loaded.
        /// </param>
        /// <param name="newConfPath">
        /// The path to the Handel configuration file loaded.
        /// </param>
        /// <param name="message">
        /// A message describing the update.
        /// </param>
        public HandelConfUpdateEventArgs(bool confLoaded, string newConfPath, string message, string boardType)
        {
            // Each value is stored exactly as passed, so the documented rule that NewConfPath is
            // empty when ConfLoaded is false depends on the caller; no check is made here.
            this.ConfLoaded = confLoaded;
            this.NewConfPath = newConfPath;
            this.Message = message;
            // BoardType is taken as a plain string and is not checked against the BoardType enum,
            // so any text the caller passes through is kept.
            this.BoardType = boardType;
        }
    } //class HandelConfUpdateEventArgs
}
