/*
 * Holds the single detector definition that the configuration file writes as its first section.
 * NumberOfChannels is not set here; Modules keeps it equal to the total channel count across
 * modules, so it stays 0 until a module exists. ToString repeats the same gain and polarity for
 * every channel, so per-channel values cannot differ.
 */
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace QUARONIX.Components.HandelConfiguration
{
    public class Detector
    {
        public Detector()
        {
            Type = DetectorType.reset;
            Alias = "detector1";
            TypeValue = 50.0;
            Polarity = DetectorPolarity.positive;
            Gain = 6.0;
        }

        public string Alias { get; set; }

        [Category("detector definitions"), Description("type")]
        public DetectorType Type { get; set; }
        [Category("detector definitions"), Description("number_of_channels")]
        public int NumberOfChannels { get; set; }
        [Category("detector definitions"), Description("type_value")]
        public double TypeValue { get; set; }
        [Category("detector definitions"), Description("gain")]
        public double Gain { get; set; }
        [Category("detector definitions"), Description("polarity")]
        public DetectorPolarity Polarity { get; set; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(string.Format("alias = {0}\r\n", Alias));
            builder.Append(string.Format("number_of_channels = {0}\r\n", NumberOfChannels));
            // The enum name is written as is, giving "reset" or "rc_feedback".
            builder.Append(string.Format("type = {0}\r\n", Type));
            // Writes three decimals using the invariant culture, so 50.0 always becomes "50.000".
            builder.Append(string.Format(CultureInfo.InvariantCulture, "type_value =  {0:0.000}\r\n", TypeValue));

            for (int i = 0; i < NumberOfChannels; i++)
            {
                // Five decimals in the invariant culture, so the default gain of 6.0 becomes
                // "6.00000" under any locale.
                builder.Append(string.Format(CultureInfo.InvariantCulture, "channel{0}_gain = {1:0.00000}\r\n", i, Gain));
                // Polarity is written as a symbol: "+" for positive and "-" otherwise.
                builder.Append(string.Format("channel{0}_polarity = {1}\r\n",
                    i, (Polarity == DetectorPolarity.positive) ? "+" : "-"));
            }
            return builder.ToString();
        }
    }
}
