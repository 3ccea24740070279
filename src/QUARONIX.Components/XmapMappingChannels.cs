/*
 * Maps channels onto mapping buffers that each hold a whole module. A channel belongs to a buffer,
 * or is active, when its module index matches the buffer's CurrentModule or the active module
 * index. Its position in the buffer comes from ToModChan, and iteration runs through DoEachModule.
 */
namespace QUARONIX.Components
{
    using System;

    public class XmapMappingChannels : IMappingChannels
    {
        private HandelWrap _handel;

        public XmapMappingChannels(HandelWrap handel)
        {
            _handel = handel;
        }

        public int BufferChannel(int channel)
        {
            return _handel.Channels.ToModChan(channel);
        }

        public bool ChannelIsInBuffer(int channel, MappingBuffer buffer)
        {
            var moduleIndex = _handel.Channels.ModuleIndex(channel);
            // Every channel of the same module matches the same buffer.
            return buffer.CurrentModule == moduleIndex;
        }

        public bool ChannelIsActive(int channel)
        {
            var moduleIndex = _handel.Channels.ModuleIndex(channel);
            return _handel.Channels.ActiveModuleIndex == moduleIndex;
        }

        public void ForEachChannel(Action<int> a)
        {
            _handel.Channels.DoEachModule(a);
        }
    }
}
