namespace QUARONIX.Components
{
    /// <summary>
    /// HandelStatistics constants.
    /// </summary>
    public enum HandelStatistics
    {
        /// <summary>
        /// Real time of the last update period.
        /// </summary>
        Realtime,
        /// <summary>
        /// Livetime of the last update period based on incoming trigger periods.
        /// </summary>
        TriggerLivetime,
        /// <summary>
        /// Livetime of the last update period based on incoming event energies.
        /// </summary>
        EnergyLivetime,
        /// <summary>
        /// Incoming trigger count from the last update period.
        /// </summary>
        Triggers,
        /// <summary>
        /// Event count from the last update period.
        /// </summary>
        Events,
        /// <summary>
        /// Calculated Input Count Rate using TriggerLivetime for deadtime.
        /// </summary>
        Icr,
        /// <summary>
        /// Calculated Output Count Rate using TriggerLivetime for deadtime.
        /// </summary>
        Ocr,
        /// <summary>
        /// Underflow count from the last update period calculated with curve fitting.
        /// </summary>
        Underflows,
        /// <summary>
        /// Overflow count from the last update period.
        /// </summary>
        Overflows
    }
}
