/*
 * Decodes a list-mode mapping buffer into an array of ListModeEvent records. Parse reuses the base
 * ParseFirstSection to check and copy the 256-word buffer header, then reads the list-mode
 * variant, event count and words per event from it. It walks fixed-size records from word 256: an
 * end marker stops the walk, rollover records set a per-channel upper time, STJ records expand
 * into one event per channel, and other records pack channel, energy and time into three words.
 * Statistics and FirstPixelData later read back from the stored header and the parsed events.
 */
namespace QUARONIX.Components
{
    using System;
    using System.Linq;

    /// <summary>
    /// Fields are public and mutable because Parse fills array elements in place rather than
    /// constructing new structs.
    /// </summary>
    public struct ListModeEvent
    {
        public int Channel;
        public int Energy;
        public int EventId;
        public ulong TimeStamp;

        public ListModeEvent(int channel, int energy, int eventId, ulong timeStamp)
        {
            Channel = channel;
            Energy = energy;
            TimeStamp = timeStamp;
            EventId = eventId;
        }
    }

    public class ListModeMappingData : MappingBuffer
    {
        /// <summary>
        /// Word offsets into the 256-word buffer header. Two-word values hold the low 16 bits
        /// first, then the high 16 bits.
        /// </summary>
        private enum ListModeHeaderIndex
        {
            TotalWords = 25,
            ListModeVariant = 64,
            WordsPerEvent = 65,
            NumberEvents = 66,
            Chan0Events = 68,
            Chan0EventNumber = 70,
            Chan0UpperTimeWord = 72,
            Chan1Events = 80,
            Chan1EventNumber = 82,
            Chan2Events = 92,
            Chan2EventNumber = 94,
            Chan3Events = 104,
            Chan3EventNumber = 106,
            NumberSpecialRecords = 116,
            BLOCK_OFFSET = 256
        }

        /// <summary>
        /// Offsets for channel 0; GetStatistics adds 12 words per channel.
        /// </summary>
        private enum ListModeStatisticsIndex
        {
            OutputEvents = 68,
            Triggers = 74,
            LiveTime = 76,
            RealTime = 78
        }

        /// <summary>
        /// Only StjAllChannels changes how records are decoded; every other value uses the packed
        /// three-word layout.
        /// </summary>
        private enum ListModeVariant
        {
            EnergyGateCount = 0,
            EnergySyncCount = 1,
            EnergyClockTime = 2,
            StjAllChannels = 16
        }

        /// <summary>
        /// Value used to determine a end of buffer.
        /// </summary>
        private const uint LIST_MODE_BUFFER_END = 0x8000;
        
        /// <summary>
        /// Value used to determine a rollover event.
        /// </summary>
        private const uint LIST_MODE_ROLLEROVER = 0x8100;
        
        /// <summary>
        /// The collection of parsed list mode events.
        /// </summary>
        private ListModeEvent[] _eventData;

        /// <summary>
        /// Returns the internal array itself, which stays null until Parse runs.
        /// </summary>
        public ListModeEvent[] Events
        {
            get
            {
                return _eventData;
            }
        }

        public override uint[] FirstPixelData(int modChan)
        {
            // For packed variants Parse never sets EventId, so every event has 0 and this keeps
            // all events of the channel. For STJ it keeps only the first record's 256 events,
            // filtered to the channel.
            var eventsForChan = _eventData.Where(record => record.EventId == _eventData[0].EventId && modChan == record.Channel);
            var query = from record in eventsForChan select (uint)record.Energy;
            
            return query.ToArray();
        }

        public override void Parse(uint[] bufferData)
        {
            ParseFirstSection(bufferData);
            var mode = (ListModeVariant)BufferHeader[(int)ListModeHeaderIndex.ListModeVariant];
            // An STJ record carries an energy for each of 256 channels; packed records address at
            // most 4 channels.
            var chanMax = mode == ListModeVariant.StjAllChannels ? 256 : 4;
            var numberEvents = GetUintFromHeader(ListModeHeaderIndex.NumberEvents);
            var wordsPerEvent = (int)BufferHeader[(int)ListModeHeaderIndex.WordsPerEvent];

            if (mode == ListModeVariant.StjAllChannels)
            {
                // For STJ the header count is in records, so it is scaled to events: 10 records
                // become 2560 events.
                numberEvents = numberEvents * (uint)chanMax;
            }

            // STJ needs 16 leading words plus 256 energies (272 words); packed records need words
            // 0 to 2.
            var minWordsPerEvent = mode == ListModeVariant.StjAllChannels ? chanMax + 16 : 3;
            if (wordsPerEvent < minWordsPerEvent)
            {
                throw new HandelException("List mode buffer data format error, words per event: " + wordsPerEvent + " is smaller than required: " + minWordsPerEvent);
            }

            var wordStart = 256;
            // This caps the array at what the buffer can hold. With 1280 words and 4 words per
            // event, (1280 - 256) / 4 = 256 records fit, so a header claiming 300 events still
            // allocates 256.
            var maxEvents = (long)((bufferData.Length - wordStart) / wordsPerEvent) * (mode == ListModeVariant.StjAllChannels ? chanMax : 1);
            _eventData = new ListModeEvent[(int)Math.Min(numberEvents, maxEvents)];
            var eventData = new uint[wordsPerEvent];
            var eventNumber = 0;
            var specRecords = 0;
            // Upper time words per channel start at 0 until a rollover record for that channel
            // arrives.
            var rolloverCount = new ulong[chanMax];
            // The walk ends at the first record that would run past the buffer, or when the
            // header's event count is reached.
            while (wordStart + wordsPerEvent <= bufferData.Length && eventNumber < numberEvents)
            {
                Array.Copy(bufferData, wordStart, eventData, 0, wordsPerEvent);
                // The end marker counts as a special record and stops the walk at once.
                if (eventData[0] == LIST_MODE_BUFFER_END)
                {
                    specRecords++;
                    break;
                }
                else if ((eventData[0] & LIST_MODE_ROLLEROVER) == LIST_MODE_ROLLEROVER)
                {
                    // The low 4 bits give a channel from 0 to 15, which must be below chanMax (4
                    // for packed variants).
                    var chan = (int)eventData[0] & 15;
                    if (chan >= rolloverCount.Length)
                    {
                        throw new HandelException("List mode buffer data format error, rollover channel: " + chan + " is out of range.");
                    }

                    // Stores the upper time bits for this channel, shifted above the 32-bit
                    // time that each later event supplies.
                    rolloverCount[chan] = (((ulong)eventData[1] + (eventData[2] << 16)) << 32);
                    specRecords++;
                }
                else if (mode == ListModeVariant.StjAllChannels)
                {
                    // All 256 events from one STJ record share the time built from words 6 and 9
                    // and the EventId from word 2.
                    var timeStamp = (ulong)eventData[6] + (eventData[9] << 16);
                    for (int chan = 0; chan < chanMax; chan++)
                    {
                        _eventData[eventNumber].Channel = chan;
                        _eventData[eventNumber].TimeStamp = timeStamp;
                        _eventData[eventNumber].Energy = (int)eventData[chan + 16];
                        _eventData[eventNumber].EventId = (int)eventData[2];

                        eventNumber++;
                    }
                }
                else
                {
                    // Word 0 packs the channel in bits 13 and 14 and the energy in bits 0 to 12.
                    // For example, 0x4064 gives channel 2 and energy 100.
                    var chan = ((int)eventData[0] & 0x6000) >> 13;
                    _eventData[eventNumber].Channel = chan;
                    _eventData[eventNumber].Energy = (int)eventData[0] & 0x1FFF;
                    // Words 1 and 2 form the lower 32 time bits, and the channel's rollover value
                    // supplies the upper bits. For example, words 5 and 1 with no rollover give 5
                    // + 65536 = 65541.
                    _eventData[eventNumber].TimeStamp = eventData[1] + ((ulong)eventData[2] << 16) + rolloverCount[chan];

                    eventNumber++;
                }

                wordStart += wordsPerEvent;
            }

            // HasData is set before the count check, so a mismatch throws after marking data
            // present with only part of the array filled.
            HasData = true;
            // A mismatch also covers stopping early on the end marker or at the end of the buffer.
            if (eventNumber != numberEvents)
            {
                throw new HandelException("List mode buffer data format error,  number of events read: " + eventNumber + " is difference from specified in the header: " + numberEvents);
            }
        }

        private uint GetUintFromHeader(ListModeHeaderIndex bufferIndex)
        {
            // Each word holds 16 bits, so the high word shifted by 16 fits into the uint.
            return BufferHeader[(int)bufferIndex] + (BufferHeader[(int)bufferIndex + 1] << 16);
        }

        public override MappingStatistics Statistics(int modChan)
        {
            // These are the raw two-word header values; unlike the base class, no CLOCK_TICK
            // scaling is applied.
            var result = new MappingStatistics()
            {
                LiveTime = GetStatistics(modChan, ListModeStatisticsIndex.LiveTime),
                RealTime = GetStatistics(modChan, ListModeStatisticsIndex.RealTime),
                OutputEvents = GetStatistics(modChan, ListModeStatisticsIndex.OutputEvents),
                Triggers = GetStatistics(modChan, ListModeStatisticsIndex.Triggers)
            };

            return result;
        }

        private double GetStatistics(int channel, ListModeStatisticsIndex index)
        {
            // For example, channel 1 LiveTime reads words 12 * 1 + 76 = 88 and 89.
            var mapIndex = 12 * channel + (int)index;
            return BufferHeader[mapIndex] + (BufferHeader[mapIndex + 1] << 16);
        }
    }
}
