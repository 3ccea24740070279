/*
 * Runs a mapping acquisition on the board through HandelWrap and turns the board's A/B double
 * buffers into parsed MappingBuffer data, optionally also saving the raw words to binary files.
 * StartMapping resets the buffer flag, pixel and file state and starts the run; the caller then
 * polls CheckBufferState and CheckCurrentPixelStatus, and StopMapping drains the last buffer and
 * closes the file. A full buffer is read on every channel before the board is told it is done and
 * the A/B flag flips. Channel iteration and layout go through an IMappingChannels chosen by board
 * type.
 */
using System;
using System.IO;

namespace QUARONIX.Components
{
	public class Mapping : IDisposable
	{
		#region Events

		public event EventHandler PixelUpdated;
		public event EventHandler MappingBufferUpdated;
		public event EventHandler DataFileSaved;

		#endregion

		public Mapping(HandelWrap handelWrapRef)
		{
			_buffer = new MappingBuffer();
			_mappingChannels = handelWrapRef.Board.Type == BoardType.falconxn
				? (IMappingChannels) new FxnMappingChannels(handelWrapRef)
				: new XmapMappingChannels(handelWrapRef);
			_store = new Store();
			_handel = handelWrapRef;
			// Changing the active channel re-raises MappingBufferUpdated so listeners can redraw
			// from the buffer already held.
			_handel.Channels.ChannelUpdated += (_, __) =>
			{
				if (_buffer.HasData)
				{
					OnMappingBufferUpdated();
				}
			};

			// A mode change replaces the buffer object, so any data parsed before the change is
			// dropped.
			_handel.MappingModeUpdated += (_, args) =>
			{
				_buffer = args.Mode == MappingMode.List
					? (MappingBuffer) new ListModeMappingData()
					: new MappingBuffer();
			};
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_isDisposed) { return; }

			if (disposing)
			{
				// Closes the stream directly, without raising DataFileSaved as CloseFile does.
				_handel = null;
				if (_store.StreamIsReady)
				{
					_store.DestroyStream();
				}
			}

			_isDisposed = true;
		}

		#endregion

		#region Public Configurations

		public bool SaveBufferData { get; set; }
		public bool SaveMultipleFiles { get; set; }
		public string BufferDataFile { get { return _store.FileName; } }

		public string BufferDataFilePath
		{
			get
			{
				// An empty path, including one set to "", falls back to the per-user data folder
				// on the next read.
				if (string.IsNullOrEmpty(_dataFilePath))
				{
					_dataFilePath = SysUtilities.UserAppDataPathWithoutVersion + @"\data\";
				}
				return _dataFilePath;
			}
			set
			{
				const string message = "Path specified for buffer data: {0} does not exist";
				if (value.Length > 0 && !Directory.Exists(value))
				{
					throw new DirectoryNotFoundException(string.Format(message, value));
				}
				_dataFilePath = value;
			}
		}

		public string BufferDataFilePrefix { get; set; }

		#endregion

		#region Public Properties

		public int CurrentPixel { get; private set; }
		public int CurrentBuffer { get { return _buffer.BufferNumber; } }

		public bool BufferIsCurrentModule
		{
			get
			{
				// True only when data has been parsed and the active channel lies in the module
				// that the parsed buffer came from.
				return _buffer.HasData
					&& _mappingChannels.ChannelIsInBuffer(_handel.Channels.ActiveIndex, _buffer);
			}
		}

		#endregion

		#region Implementation of IMapping

        public void Parse(String file)
        {
            // A file holds the 16-bit words ReadBuffer wrote: two per falconxn spectrum value.
            _buffer.SpectrumWordSize = _handel.Board.Type == BoardType.falconxn ? 2 : 1;
            _buffer.Parse(file);
        }
		public MappingBuffer Buffer { get { return _buffer; } }

		#endregion

		#region Public Methods

		public int TotalPixels { get; set; }

		private int UpdateBufferLength(int channelIndex)
		{
			int bufLen;
			if (_handel.MappingMode == MappingMode.List)
			{
				// In list mode the length depends on the buffer, so "list_buffer_len_a" or
				// "list_buffer_len_b" is read for the current half.
				var dataID = ("list_buffer_len_" + (_currentBufferIsA ? 'a' : 'b'));
				_handel.GetRunData(channelIndex, dataID, out bufLen);
			}
			else
			{
				_handel.GetRunData(channelIndex, "buffer_len", out bufLen);
			}
			return bufLen;
		}
		private bool BufferFull()
		{
			bool currentBufferFull = true;
			// AND across all channels: the buffer counts as full only once every channel reports
			// it full.
			_mappingChannels.ForEachChannel(channel => currentBufferFull &= BufferFull(channel));
            return currentBufferFull;
		}

		private bool BufferFull(int channel)
		{
			// If the board reports QUARONIX_NOT_ACTIVE, status keeps this 1, so that channel
			// counts as full.
			int status = 1;
			var dataId = _currentBufferIsA
										 ? "buffer_full_a"
										 : "buffer_full_b";
			try
			{
				_handel.GetRunData(channel, dataId, out status);
			}
			catch (HandelException ex)
			{
				if (ex.ErrorCode != HandelError.QUARONIX_NOT_ACTIVE)
				{
					throw;
				}
			}
			return status == 1;
		}

		public void NextPixel()
		{
			// Sends "mapping_pixel_next" to every channel; channels that answer
			// QUARONIX_NOT_ACTIVE are skipped without error.
			_mappingChannels.ForEachChannel(channel => NextPixel(channel));
		}

		private void NextPixel(int channel)
		{
			try
			{
				var value = 0;
				_handel.BoardOperation(channel, "mapping_pixel_next", ref value);
			}
			catch (HandelException ex)
			{
				if (ex.ErrorCode != HandelError.QUARONIX_NOT_ACTIVE)
				{
					throw;
				}
			}
		}

		public void StartMapping()
		{
			_currentBufferIsA = true;
			// Starting at -1 means the first poll of pixel 0 differs and raises PixelUpdated.
			CurrentPixel = -1;
			_buffer.InitializeData();
			if (SaveBufferData)
			{
				if (SaveMultipleFiles)
				{
					// Only multi-file mode restarts numbering; in single-file mode the counter
					// keeps growing across runs.
					FileCounter = 0;
				}
				CreateNewFile();
			}
			MetricTimerStart();
			_handel.StartMapping();
		}

		public void StopMapping()
		{
			_handel.StopRun();
			if (_handel.Ready)
			{
				// Reads any buffer left full after the stop so its data reaches the file before it
				// is closed; SwitchBuffer is skipped because Mapping is then false.
				CheckBufferState();
			}
			CloseFile();
		}

		public bool GetMappingData(ref uint[] data)
		{
			if (!_buffer.HasData)
			{
				return false;
			}
			var ch = _mappingChannels.BufferChannel(_handel.Channels.ActiveIndex);
			data = _buffer.FirstPixelData(ch);
			return true;
		}

		public MappingStatistics Statistics()
		{
			var ch = _mappingChannels.BufferChannel(_handel.Channels.ActiveIndex);
			return _buffer.Statistics(ch);
		}

		public void CheckBufferState()
		{
			CheckElapsedTime();
			// ReadBuffer must run before SwitchBuffer, because both choose "a" or "b" from
			// _currentBufferIsA.
			if(BufferFull())
					{
				_mappingChannels.ForEachChannel(channel => ReadBuffer(channel));
				if (_handel.Mapping)
				{
					SwitchBuffer();
				}
			}
		}

		public int CheckCurrentPixelStatus()
		{
			int newPixel;
			// Polls the pixel counter of the active channel and raises PixelUpdated only when the
			// value changes.
			_handel.GetRunData(_handel.Channels.ActiveIndex, "current_pixel", out newPixel);
			if (CurrentPixel != newPixel)
			{
				CurrentPixel = newPixel;
				OnPixelUpdated();
			}
			return CurrentPixel;
		}
		#endregion
		#region Private Fields

		private static readonly ILog log = Log.GetLogger(typeof(Mapping));

		private bool _isDisposed;
		private bool _currentBufferIsA;
		private int FileCounter { get; set; }
		private string _dataFilePath;

		private bool _timerTicked;
		private PerformanceTimer _metricTimer = new PerformanceTimer();

		private Store _store;
		private MappingBuffer _buffer;
		private IMappingChannels _mappingChannels;
		private HandelWrap _handel;

		#endregion

		#region Private Implementation

        private void CreateNewFile()
		{
			string fileName;
			if (SaveMultipleFiles)
			{
				// Multi-file names are prefix plus counter, e.g. prefix "scan" with counter 2
				// gives "scan2.bin" in the data folder.
				fileName = string.Format(@"{0}{1}.bin",
										 Path.Combine(BufferDataFilePath, BufferDataFilePrefix),
										 FileCounter);
			}
			else
			{
				// Single-file names add a timestamp and a three-digit counter, e.g.
				// "scan250101_120000_000.bin".
				fileName = string.Format(@"{0}{1:yyMMdd_HHmmss}_{2:D3}.bin",
										 Path.Combine(BufferDataFilePath, BufferDataFilePrefix),
										 DateTime.Now,
										 FileCounter);
			}
			FileCounter++;
			_store.CreateStream(fileName);
			log.Infof("Created mapping data file {0}", fileName);
		}

		private void CloseFile()
		{
			if (_store.StreamIsReady)
			{
				_store.DestroyStream();
				log.Info("Closed mapping data file.");
				if (DataFileSaved != null)
				{
					DataFileSaved(this, new EventArgs());
				}
			}
		}

		private void SwitchBuffer()
		{
			// Tells each channel, through its alias, which half has just been read, so the board
			// may refill it, then flips to the other half.
			var newBuffer = _currentBufferIsA ? 'a' : 'b';
			_mappingChannels.ForEachChannel(channel =>
				_handel.BoardOperation(_handel.Channels.Alias(channel), "buffer_done", ref newBuffer));
			_currentBufferIsA = !_currentBufferIsA;
			// In multi-file mode each buffer switch starts a new file, so each file holds one
			// buffer's data.
			if (SaveMultipleFiles && SaveBufferData)
			{
				CloseFile();
				CreateNewFile();
			}
		}

		private void ReadBuffer(int channelIndex)
		{
			// Channels that are inactive are still read when saving, so the file keeps every
			// channel's data, but only active channels are parsed.
			if (!_mappingChannels.ChannelIsActive(channelIndex) && !SaveBufferData) return;
			var currentBufferSize = UpdateBufferLength(channelIndex);
			var data = new uint[currentBufferSize];
			var dataId = _currentBufferIsA ? "buffer_a" : "buffer_b";

			_handel.GetRunData(channelIndex, dataId, ref data);
			if (_handel.Board.Type == BoardType.falconxn)
			{
				// The FalconXN splits each 32-bit word into two 16-bit words, so the length
				// doubles and the buffer is told each spectrum value spans two words.
				data = PadU32(data);
				currentBufferSize *= 2;
				_buffer.SpectrumWordSize = 2;
				
			}
			else
			{
				_buffer.SpectrumWordSize = 1;
			}
			if (SaveBufferData) _store.WriteStream(data);
			if (_mappingChannels.ChannelIsActive(channelIndex))
			{
				_buffer.BufferDataFile = BufferDataFile;
				_buffer.Parse(data);
				if (_buffer.BufferSize > 0 && currentBufferSize != _buffer.BufferSize)
				{
					SysUtilities.ResizeArray(data, _buffer.BufferSize);
				}

				log.Debugf("Parsed buffer {0} for module {1} channel {2}",
						   _buffer.BufferId, _buffer.CurrentModule, channelIndex);
				OnMappingBufferUpdated();
			}
		}

		private static uint[] PadU32(uint[] data)
		{
			var data32 = new uint[data.Length * 2];
			for (int i = 0; i < data.Length; i++)
			{
				// Low half first, then high half: 0x00030002 becomes 2 followed by 3.
				data32[i * 2] = data[i] & 0x0000FFFF;
				data32[i * 2 + 1] = data[i] >> 16;
			}
			return data32;
		}

		private void MetricTimerStart()
		{
			_timerTicked = false;
			_metricTimer.Restart();
		}
		private void CheckElapsedTime()
		{
			// Logs only once per run: the time from StartMapping to the first buffer check.
			if (_timerTicked) return;

			_timerTicked = true;
			log.Infof("Elapsed time after start mapping {0} ms",
			          _metricTimer.LastMS);
		}

		private void OnPixelUpdated()
		{
			if (PixelUpdated != null) PixelUpdated(this, new EventArgs());
		}
		private void OnMappingBufferUpdated()
		{
			if (MappingBufferUpdated != null) MappingBufferUpdated(this, new EventArgs());
		}

		#endregion
	}
}
