/*
 * Immutable event payloads for status changes (old and new), DXP acquisition values, a run stopped
 * on one channel, per-channel disabled and skipped flags, and a finished gain calibration. Each
 * value is fixed by its constructor and exposed afterwards through a private setter.
 */
namespace QUARONIX.Components
{
    using System;

    public sealed class HandelStatusChangeEventArgs : EventArgs
    {
        public HandelStatusChangeEventArgs(HandelStatus newStatus, HandelStatus oldStatus)
        {
            this.NewStatus = newStatus;
            this.OldStatus = oldStatus;
        }

        public HandelStatus NewStatus { get; private set; }
        public HandelStatus OldStatus { get; private set; }
    }

    /// <summary>
    /// Legacy code DXP parameter value events
    /// </summary>
    public sealed class HandelAcqValEventArgs : EventArgs
    {
        public HandelAcqValEventArgs(String acquisitionName, double acquisitionValue, bool isSet = false)
        {
            this.AcquisitionName = acquisitionName;
            this.AcquisitionValue = acquisitionValue;
            this.IsSet = isSet;
        }

        public string AcquisitionName { get; private set; }
        public double AcquisitionValue { get; private set; }
        /// <summary>
        /// IsSet is false when the constructor is called without it.
        /// </summary>
        public bool IsSet { get; private set; }
    }

    public sealed class HandelRunStoppedEventArgs : EventArgs
    {
        public int Channel { get; private set; }

        public HandelRunStoppedEventArgs(int channel)
        {
            this.Channel = channel;
        }
    }

    public sealed class HandelChannelEventArgs : EventArgs
    {
        public int ChannelIndex { get; private set; }
        public bool IsDisabled { get; private set; }
        public bool IsSkipped { get; private set; }

        public HandelChannelEventArgs(int channelIndex, bool isDisabled, bool isSkipped)
        {
            this.ChannelIndex = channelIndex;
            this.IsDisabled = isDisabled;
            this.IsSkipped = isSkipped;
        }
    }

    public sealed class HandelGainCalibratedEventArgs : EventArgs
    {
        public GainCalibration CalibrateType { get; private set; }

        public HandelGainCalibratedEventArgs(GainCalibration type)
        {
            this.CalibrateType = type;
        }
    }
}
