/*
 * Maps channels onto mapping buffers that each carry one channel. The buffer channel is always 0,
 * and a channel is in a buffer when it equals that buffer's CurrentChan0. ForEachChannel walks the
 * HandelWrap channel list from First through Next.
 */
namespace QUARONIX.Components
{
    using System;

    public class FxnMappingChannels : IMappingChannels
    {
        private HandelWrap _handel;

        public FxnMappingChannels(HandelWrap handel)
        {
            _handel = handel;
        }
        public int BufferChannel(int channel)
        {
            return 0;
        }

        public bool ChannelIsInBuffer(int channel, MappingBuffer buffer)
        {
            return buffer.CurrentChan0 == channel;
        }

        public bool ChannelIsActive(int channel)
        {
            return channel == _handel.Channels.ActiveIndex;
        }

        public void ForEachChannel(Action<int> a)
        {
            var channel = _handel.Channels.First;
            // Next returns -1 after the last channel, which ends the walk; if First is already -1
            // the action never runs.
            while (channel != -1)
            {
                a(channel);
                channel = _handel.Channels.Next(channel);
            }
        }
    }
}
