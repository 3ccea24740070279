namespace QUARONIX.Components
{
    /// <summary>
    /// Channels whose bias DAC is disabled are marked skipped when the system initializes.
    /// </summary>
    public class StjChannels : SystemChannels
    {
        public StjChannels(HandelWrap handel)
            : base(handel)
        { }
        public override void Init()
        {
            Handel.Channels.DoEachChannel(
                   channel => Handel.Channels.MarkSkipped(channel, !IsBiasDacEnabled(channel)));
        }
        public override void SetSkipped(int channelIndex, bool isSkipped)
        {
            base.SetSkipped(channelIndex, isSkipped);
            // Inverted: a skipped channel writes 0 to bias_dac_enable, an active one writes 1.
            double setSkipped = isSkipped ? 0 : 1;
            Handel.SetAcquisitionValue(
                channelIndex,
                "bias_dac_enable",
                ref setSkipped,
                true);
        }
        private bool IsBiasDacEnabled(int channel)
        {
            // Only the nonzero status of the call decides the result; biasEnable itself is never
            // read.
            bool biasEnable = false;
            return Handel.GetAcquisitionValue(
                channel,
                "bias_dac_enable",
                ref biasEnable) != 0;
        }
    }
}
