namespace QUARONIX.Components
{
    /// <summary>
    /// HandelStatus constants.
    /// </summary>
    public enum HandelStatus
    {
        /// <summary>
        /// Mapping is not running. Mapping data is potentially available.
        /// </summary>
        Stopped = 0,
        /// <summary>
        /// Device is in the process of powering up
        /// </summary>
        Startingup = 1,
        /// <summary>
        /// Device is powered up and initialized
        /// </summary>
        Ready = 2,
        /// <summary>
        /// System is doing an unknown task
        /// </summary>
        Busy = 3,
        /// <summary>
        /// Mapping is running.
        /// </summary>
        Running = 4,
        /// <summary>
        /// Special Runs are executing.
        /// </summary>
        SpecialRun = 5,
        /// <summary>
        /// Device is switching from one selection to another
        /// and is unavailable while doing so.
        /// </summary>
        Switching = 6,
        /// <summary>
        /// Map is running in mapping mode.
        /// </summary>
        Mapping = 7,
        /// <summary>
        /// Device has an error. See error log for more details.
        /// </summary>
        Error = 8,
        /// <summary>
        /// Mapping is paused.
        /// </summary>
        Paused = 9
    }
}
