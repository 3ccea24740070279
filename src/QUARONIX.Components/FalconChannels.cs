namespace QUARONIX.Components
{
    public class FalconChannels : SystemChannels
    {
        /// <summary>
        /// Null means the channel was disabled when last checked, so no characterization status
        /// applies.
        /// </summary>
        private bool?[] _characterized;
        public FalconChannels(HandelWrap handel)
            : base(handel)
        { }
        public override void Init()
        {
            int numberOfChannels = Handel.Channels.Count;
            // Sized once from the channel count; indexes outside that range throw.
            _characterized = new bool?[numberOfChannels];
            GetCalibratedStatus();
        }
        private void GetCalibratedStatus()
        {
            for (int i = 0; i < Handel.Channels.Count; i++)
            {
                GetCharacterizedStatus(i);
            }
        }
        private void GetCharacterizedStatus(int channel)
        {
            int success = 0;
            if (Handel.Channels.IsEnabled(channel))
            {
                // Any nonzero detc-successful value counts as characterized.
                Handel.GetSpecialRunData(channel, "detc-successful", out success);
                _characterized[channel] = success != 0;
            }
            else
            {
                _characterized[channel] = null;
            }
        }
        public override void Refresh(int channel)
        {
            // Characterization is re-read before the base refresh so the override status is
            // current.
            GetCharacterizedStatus(channel);
            base.Refresh(channel);
        }
        public override string OverrideStatus(int channel)
        {
            // Only a channel known to have failed characterization reports N-C; disabled or
            // unchecked channels yield null.
            if (_characterized[channel].HasValue && _characterized[channel].Value == false)
        {
                return "N-C";
            }
            else
            {
                return null;
            }
        }
    }
}
