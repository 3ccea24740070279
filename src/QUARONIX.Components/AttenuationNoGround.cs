namespace QUARONIX.Components
{
    using System.ComponentModel;

    /// <summary>
    /// Enumerates the allowable values for attenuation when the input signal has some
    /// type of ground isolation (eg: is a Thermocouple or is AC Coupled.)
    /// </summary>
    public enum AttenuationNoGround
    {
        /// <summary>
        /// Apply zero attenuation
        /// </summary>
        [Description("0dB")]
        _0dB = 0,

        /// <summary>
        /// Apply -6dB attenuation
        /// </summary>
        [Description("-6dB")]
        MinusSixdB = 1,

        /// <summary>
        /// Apply -12dB attenuation
        /// </summary>
        [Description("-12dB")]
        MinusTwelvedB = 2
    }
}
