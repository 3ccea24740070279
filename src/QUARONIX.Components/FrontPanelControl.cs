namespace QUARONIX.Components
{
    /// <summary>
    /// Manual control mode.
    /// </summary>
    public enum FrontPanelControl
    {
        /// <summary>
        /// Control using the LocalBus switch.
        /// </summary>
        Lbus,
        /// <summary>
        /// Control using the Gate switch.
        /// </summary>
        Gate,
        /// <summary>
        /// Control using the Sync switch.
        /// </summary>
        Sync,
        /// <summary>
        /// Control panel not in use.
        /// </summary>
        None
    }
}
