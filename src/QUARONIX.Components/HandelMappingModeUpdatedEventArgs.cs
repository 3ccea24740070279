namespace QUARONIX.Components {
    /// <summary>
    /// Contains information to pass to the Handel mapping mode updated event handler.
    /// </summary>
    public sealed class HandelMappingModeUpdatedEventArgs : System.EventArgs {
        /// <summary>
        /// Gets the mapping mode that was updated
        /// </summary>
        public MappingMode Mode { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode">We need to set the mode that was updated</param>
        public HandelMappingModeUpdatedEventArgs(MappingMode mode) {
            // This is the only place Mode is assigned, so handlers always see the mode passed when
            // the event was raised.
            Mode = mode;
        }
    }
}
