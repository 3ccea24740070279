using System;

namespace QUARONIX.Components
{
    public interface IMappingChannels
    {
        /// <summary>
        /// Maps a channel index to its position within a mapping buffer.
        /// </summary>
        int BufferChannel(int channel);
        bool ChannelIsInBuffer(
            int channel,
            MappingBuffer buffer);
        bool ChannelIsActive(int channel);
        void ForEachChannel(Action<int> a);
    }
}
