/*
 * Parses a mapping buffer, held as 16-bit words stored one per uint, into a buffer header, the
 * first pixel's header and that pixel's data. Parse(string) reads a file's bytes as 16-bit words
 * and forwards to Parse(uint[]). ParseFirstSection checks the 256-word buffer header and its tag
 * and sets MappingMode, which fixes where pixel data begins. Parse(uint[]) then checks the 64-word
 * pixel header's tag and copies the pixel block that follows. Accessors such as BufferId, DataSize
 * and Statistics index header arrays that stay null until a parse gets far enough, while derived
 * classes override Parse, Statistics and FirstPixelData and read the header through BufferHeader.
 */
namespace QUARONIX.Components
{
    using System;
    using System.IO;

    public class MappingBuffer
    {
        /// <summary>
        /// Expected value of the two-word tag at the start of the buffer header.
        /// </summary>
        private const uint HEADER_TAG = 0xAA5555AA;
        /// <summary>
        /// Expected value of the two-word tag at the start of the pixel header.
        /// </summary>
        private const uint PIXEL_HEADER_TAG = 0xCC3333CC;
        /// <summary>
        /// Multiplier applied to the live and real time counts in Statistics.
        /// </summary>
        private const double CLOCK_TICK = 32E-8;
        private const int STATISTICS_WORDS = 2;
        /// <summary>
        /// Length in words of the buffer header and start of the pixel header; it is also the pixel
        /// data offset in Spectrum mode.
        /// </summary>
        private const int SPECTRUM_OFFSET = 256;
        /// <summary>
        /// Length in words of the pixel header; it is also the pixel data offset in Sca and List
        /// modes.
        /// </summary>
        private const int SCA_OFFSET = 64;
        private const int ROI_DATA_SIZE = 2;

        /// <summary>
        /// Word indexes in the buffer header; two-word values hold the low word first.
        /// </summary>
        private enum BufferHeaderIndex
        {
            TagWord = 0,
            HeaderSize = 2,
            MappingMode = 3,
            RunNumber = 4,
            BufferNumber = 5,
            BufferID = 7,
            NumberOfPixels = 8,
            StartingPixel = 9,
            ModuleNumber = 11,
            DetectorChan0 = 12,
            DetectorChan1 = 14,
            DetectorChan2 = 16,
            DetectorChan3 = 18,
            Chan0Size = 20,
            Chan1Size = 21,
            Chan2Size = 22,
            Chan3Size = 23,
            END_BLOCK = 24,
            BLOCK_OFFSET = 256
        }

        /// <summary>
        /// Word indexes in the pixel header; the statistics of channel n start at word 32 + 8n.
        /// </summary>
        private enum PixelHeaderIndex
        {
            TagWord = 0,
            HeaderSize = 2,
            MappingMode = 3,
            PixelNumber = 4,
            BlockSize = 6,
            Chan0Size = 8,
            Chan1Size = 9,
            Chan2Size = 10,
            Chan3Size = 11,
            Reserved = 31,
            Chan0Statistics = 32,
            Chan1Statistics = 40,
            Chan2Statistics = 48,
            Chan3Statistics = 56,
            END_BLOCK = 64
        }

        private MappingMode _mode;
        private int _pixelDataOffset;
        private uint[] _firstPixelData;
        private uint[] _pixelHeader;
        private uint[] _bufferHeader;

        public MappingBuffer()
        {
            SpectrumWordSize = 1;
            InitializeData();
        }

        /// <summary>
        /// Called at the start of every parse so that a failed parse leaves no stale headers;
        /// accessors then hit null arrays and throw NullReferenceException.
        /// </summary>
        public void InitializeData()
        {
            HasData = false;
            BufferSize = 0;
            _firstPixelData = null;
            _pixelHeader = null;
            _bufferHeader = null;
        }

        public MappingMode MappingMode
        {
            get
            {
                return _mode;
            }

            // Setting the mode fixes the pixel data offset. A mode value not listed in the switch
            // keeps the previous offset.
            private set
            {
                _mode = value;
                switch (_mode)
                {
                    case MappingMode.Spectrum:
                        _pixelDataOffset = SPECTRUM_OFFSET;
                        break;
                    case MappingMode.Sca:
                        _pixelDataOffset = SCA_OFFSET;
                        break;
                    case MappingMode.List:
                        _pixelDataOffset = SCA_OFFSET;
                        break;
                }
            }
        }

        public bool HasData { get; protected set; }
        public int BufferNumber { get { return (int)GetUintFromHeader(BufferHeaderIndex.BufferNumber); } }
        /// <summary>
        /// Set by Parse(string) only after the buffer parses without error.
        /// </summary>
        public string BufferDataFile { get; set; } 

        /// <summary>
        /// Gets the buffer header BufferID value.
        /// </summary>
        public int BufferId
        {
            get
            {
                int bufferIdIndex = (int)BufferHeaderIndex.BufferID;  
                return (int)_bufferHeader[bufferIdIndex];
            }
        }

        /// <summary>
        /// Gets the number of pixels from the pixel header.
        /// </summary>
        public int PixelNumber
        {
            get
            {
                int pixelNumberIndex = (int)PixelHeaderIndex.PixelNumber;
                return (int)_pixelHeader[pixelNumberIndex];
            }
        }

        /// <summary>
        /// Gets the CurrentModule BufferHeaderIndex value from the buffer header.
        /// </summary>
        public int CurrentModule
        {
            get
            {
                int moduleNumberHeaderIndex = (int)BufferHeaderIndex.ModuleNumber;
                return (int)_bufferHeader[moduleNumberHeaderIndex];
            }
        }

        /// <summary>
        /// Gets the DetectorChan0 BufferHeaderIndex value from the buffer header.
        /// </summary>
        public int CurrentChan0
        {
            get
            {
                int moduleNumberHeaderIndex = (int)BufferHeaderIndex.DetectorChan0;
                return (int)_bufferHeader[moduleNumberHeaderIndex];
            }
        }

        /// <summary>
        /// Total word count of the last buffer passed to ParseFirstSection.
        /// </summary>
        public int BufferSize { get; private set; }
        /// <summary>
        /// Words per data value. The default 1 copies words directly; 2 makes FirstPixelData join
        /// word pairs and halves DataSize.
        /// </summary>
        public int SpectrumWordSize { get; set; }

        public int DataSize(int modChan)
        {
            // Chan0Size through Chan3Size are consecutive, so modChan is 0 to 3. A size word of
            // 2048 with SpectrumWordSize 2 gives 1024 values.
            var index = (int)PixelHeaderIndex.Chan0Size + modChan;
            return (int)_pixelHeader[index] / SpectrumWordSize;
        }

        public virtual MappingStatistics Statistics(int modChan)
        {
            MappingStatistics stat = default(MappingStatistics);
            stat.LiveTime = GetStatistics(modChan, MappingStatisticsIndex.LiveTime);
            stat.RealTime = GetStatistics(modChan, MappingStatisticsIndex.RealTime);
            stat.OutputEvents = GetStatistics(modChan, MappingStatisticsIndex.OutputEvents);
            stat.Triggers = GetStatistics(modChan, MappingStatisticsIndex.Triggers);

            stat.LiveTime = stat.LiveTime * CLOCK_TICK;
            stat.RealTime = stat.RealTime * CLOCK_TICK;
            return stat;
        }

        private double GetStatistics(int channel, MappingStatisticsIndex statIndex)
        {
            // Each channel has 8 statistics words. For channel 2 the block starts at 8 * 2 + 32 =
            // 48, and the statistic's index is added to that.
            var mapIndex = (8 * channel) + (int)PixelHeaderIndex.Chan0Statistics + (int)statIndex;
            return _pixelHeader[mapIndex] + (_pixelHeader[mapIndex + 1] << 16);
        }

        public virtual uint[] FirstPixelData(int modChan)
        {
            var offset = 0;

            // The start of the channel is the sum of the value counts of all earlier channels.
            for (int i = 0; i < modChan; i++)
            {
                offset += DataSize(i);
            }

            var size = DataSize(modChan);
            var pixeData = new uint[size];
            // In Sca mode or with 2-word spectra each value spans two words, low then high, so the
            // offset counted in values is doubled. If channel 0 has 1024 values, channel 1 starts
            // at word 2048.
            if ((_mode == MappingMode.Sca) || (SpectrumWordSize == 2))
            {
                offset *= 2;
                for (int it = 0; it < size; it++)
                {
                    pixeData[it] = _firstPixelData[offset] + (_firstPixelData[offset + 1] << 16);
                    offset += 2;
                }
            }
            else
            {
                Array.Copy(_firstPixelData, offset, pixeData, 0, size);
            }

            return pixeData;
        }

        /// <summary>
        /// Parses the given file.
        /// </summary>
        /// <param name="fileName">The file to parse.</param>
        public void Parse(string fileName)
        {
             // Each byte pair becomes one word in the machine's byte order; an odd trailing byte
             // is dropped.
             byte[] byteArry = File.ReadAllBytes(fileName);
             uint[] buffer = new uint[byteArry.Length / 2];
             for (int i = 0; i < buffer.Length; i++)
             {
                buffer[i] = BitConverter.ToUInt16(byteArry,i*2);
             }

             // BufferDataFile is assigned only if Parse returns without throwing.
             Parse(buffer);
             BufferDataFile = fileName;
        }

        /// <summary>
        /// The first section of the parsing 
        /// </summary>
        /// <param name="bufferData">The buffer data to parse.</param>
        protected void ParseFirstSection(uint[] bufferData)
        {
            InitializeData();
            // BufferSize is recorded before the length check, so it reflects the rejected buffer
            // too.
            BufferSize = bufferData.Length;
            int dataOffset = SPECTRUM_OFFSET;
            if (BufferSize < dataOffset)
            {
                throw new HandelException("Mapping buffer length " + BufferSize + " smaller than defined header size" + dataOffset);
            }

            _bufferHeader = new uint[dataOffset];
            Array.Copy(bufferData, _bufferHeader, dataOffset);
            var tag = GetUintFromHeader(BufferHeaderIndex.TagWord);
            if (tag != HEADER_TAG)
            {
                throw new HandelException(string.Format("Mapping buffer header {0:X8} doesn't match predefined tag {1:X8}", tag, HEADER_TAG));
            }

            // The mode word is cast straight to the enum and sets _pixelDataOffset through the
            // property setter.
            MappingMode = (MappingMode)(int)_bufferHeader[(int)BufferHeaderIndex.MappingMode];
        }

        /// <summary>
        /// Parses the buffer array that was created via reading the mapping file or buffer in memory.
        /// </summary>
        /// <param name="bufferData">The buffer to parse.</param>
        public virtual void Parse(uint[] bufferData)
        {
            ParseFirstSection(bufferData);
            var dataOffset = SPECTRUM_OFFSET;
            var pixelBlockSize = SCA_OFFSET;
            // Makes sure the 64-word pixel header is present after the buffer header before
            // copying it.
            if (BufferSize < pixelBlockSize + dataOffset)
            {
                throw new HandelException("Mapping buffer length " + BufferSize + " smaller than defined block size" + (pixelBlockSize + dataOffset));
            }

            _pixelHeader = new uint[pixelBlockSize];
            Array.Copy(bufferData, dataOffset, _pixelHeader, 0, pixelBlockSize);
            var tag = GetUintFromHeader(PixelHeaderIndex.TagWord);
            if (tag != PIXEL_HEADER_TAG)
            {
                throw new HandelException(string.Format("Mapping buffer pixel header {0:X8} doesn't match predefined tag {1:X8}", tag, PIXEL_HEADER_TAG));
            }

            // BlockSize counts the whole pixel block, so the data offset is subtracted. In
            // Spectrum mode a BlockSize of 4352 leaves 4096 data words starting at word 512.
            pixelBlockSize = (int)GetUintFromHeader(PixelHeaderIndex.BlockSize) - _pixelDataOffset;
            dataOffset = SPECTRUM_OFFSET + _pixelDataOffset;
            if (BufferSize < pixelBlockSize + dataOffset)
            {
                throw new HandelException("Mapping buffer length " + BufferSize + " smaller than defined block size " + (pixelBlockSize));
            }

            _firstPixelData = new uint[pixelBlockSize];
            Array.Copy(bufferData, dataOffset, _firstPixelData, 0, pixelBlockSize);
            // HasData becomes true only after both tags and all length checks pass.
            HasData = true;
        }

        private uint GetUintFromHeader(BufferHeaderIndex bufferIndex)
        {
            // Joins two words, low first: 0x1234 and 0x0002 give 0x00021234.
            return _bufferHeader[(int)bufferIndex] + (_bufferHeader[(int)bufferIndex + 1] << 16);
        }

        private uint GetUintFromHeader(PixelHeaderIndex pixelIndex)
        {
            return _pixelHeader[(int)pixelIndex] + (_pixelHeader[(int)pixelIndex + 1] << 16);
        }

        /// <summary>
        /// Exposes the raw buffer header to derived parsers; it is null before a parse.
        /// </summary>
        protected uint[] BufferHeader
        {
            get { return _bufferHeader; }
        }
    }
}
