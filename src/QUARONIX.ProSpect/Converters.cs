/*
 * Turns a spectrum type into the caption of its graph page tab, spelling out the types whose enum
 * names read poorly.
 */
using QUARONIX.Components;

namespace QUARONIX.ProSpect
{
    public static class Converters
    {
        /// <summary>
        /// The tab caption of a graph page showing the given kind of spectrum.
        /// </summary>
        public static string CaptionFromSpectrumType(QuaronixSpectrumType spectrumType)
        {
            switch (spectrumType)
            {
                case QuaronixSpectrumType.Scope:
                    return "Trace";
                case QuaronixSpectrumType.GainMatch:
                    return "Gain Match";
                case QuaronixSpectrumType.BiasScan:
                    return "Bias Scan";
                case QuaronixSpectrumType.PulseCharacterization:
                    return "Characterization";
                default:
                    // Types without their own case, such as MCA, Baseline and Mapping, use the
                    // enum name unchanged, e.g. "MCA".
                    return spectrumType.ToString();
            }
        }
    }
}
