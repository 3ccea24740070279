using System;
using System.Collections.Generic;
using System.Linq;

namespace QUARONIX.Components {
    /// <summary>
    /// The HandelChannels class simplifies and buffers calls to Handel functions
    /// relating to channels.
    /// </summary>
    public class HandelChannels {
        static readonly ILog log =
            Log.GetLogger(typeof(HandelChannels));

        /// <summary>
        /// Contains information about the module to which a channel belongs.
        /// </summary>
        class Module {
            /// <summary>
            /// The value of the first channel.
            /// </summary>
            public int FirstChannelIndex;

            /// <summary>
            /// The number of channels in the module.
            /// </summary>
            public int NumberOfChannels;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="firstChannelIndex">The first channel index for the module.</param>
            /// <param name="numberOfChannels">The number of channels in the module.</param>
            public Module(int firstChannelIndex, int numberOfChannels) {
                FirstChannelIndex = firstChannelIndex;
                NumberOfChannels = numberOfChannels;
            }
        }

        /// <summary>
        /// Channel states.
        /// </summary>
        public enum ChannelState {
            /// <summary>
            /// Channel is enabled.
            /// </summary>
            enabled = 0,
            /// <summary>
            /// Channel is disabled.
            /// </summary>
            disabled = 1,
            /// <summary>
            /// Channel is skipped (not acquired).
            /// </summary>
            skipped = 2
        }
        /// <summary>
        /// A channel.
        /// </summary>
        public class Channel {
            /// <summary>
            /// The alias of the channel.
            /// </summary>
            public int alias;
            /// <summary>
            /// The serial number.  Will be null for channels that have
            /// no serial number, for example in a virtual system.
            /// </summary>
            public string serial;
            /// <summary>
            /// The channel state.
            /// </summary>
            public ChannelState state;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="newalias">The channel alias.</param>
            public Channel(int newalias) {
                alias = newalias;
                serial = null;
                state = ChannelState.enabled;
                if (newalias < 0) {
                    state = ChannelState.disabled;
                }
            }
        }

        /// <summary>
        /// Constant for invalid channel.
        /// </summary>
        public const int INVALID = -1;

        /// <summary>
        /// Constant meaning all channels.
        /// </summary>
        public const int QUARONIX_ALL_CHANNELS = -1;

        /// <summary>
        /// The list of information about the modules.
        /// </summary>
        List<Module> _modules;

        /// <summary>
        /// The list of channels and their information.
        /// </summary>
        List<Channel> _channels;

        /// <summary>
        /// The index of the active channel.
        /// </summary>
        int _activeIndex;

        /// <summary>
        /// A string that marks if a channel is to be ignored.
        /// </summary>
        string _channelSkipStatus;

        /// <summary>
        /// Event called when channel state is changed.
        /// </summary>
        public event EventHandler<HandelChannelEventArgs> ChannelStateChange;

        /// <summary>
        /// Event called when the active channel is changed.
        /// </summary>
        public event EventHandler ChannelUpdated;

        /// <summary>
        /// Event called when module is updated.
        /// </summary>
        public event EventHandler ModuleUpdated;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HandelChannels() {
            Clear();
        }

        /// <summary>
        /// Clears the channel list.
        /// </summary>
        public void Clear() {
            _modules = new List<Module>();
            _channels = new List<Channel>();
            _channelSkipStatus = null;
            _activeIndex = INVALID;
        }

        /// <summary>
        /// Takes a list of channels and makes it the next module.
        /// </summary>
        /// <param name="channels">The channels of the module.</param>
        public void AddModule(List<Channel> channels) {
            _modules.Add(new Module(_channels.Count, channels.Count));
            foreach(Channel channel in channels) {
                _channels.Add(channel);
            }
        }

        protected virtual void OnChannelStateChange(HandelChannelEventArgs e) {
            if (ChannelStateChange != null) {
                ChannelStateChange(this, e);
            }
        }

        /// <summary>
        /// If true, apply run settings to all channels in the same module.
        /// </summary>
        public bool ApplyToAll {
            get;
            set;
        }

        /// <summary>
        /// Gets the channel alias for the currently active channel.
        /// </summary>
        public int ActiveAlias {
            get { return Alias(ActiveIndex); }
        }

        /// <summary>
        /// Gets and sets the index of the channel that is currently being configured.
        /// When changed, the ChannelUpdated event is called.
        /// </summary>
        public int ActiveIndex {
            get { return _activeIndex; }
            set {
                if(value != _activeIndex) {
                    bool hadActiveChannel = _activeIndex != HandelChannels.INVALID;

                    if(value >= Count || value < 0) {
                        throw new HandelException("Trying to set active channel to invalid index {0}", value);
                    }

                    _activeIndex = value;

                    int newModuleIndex = ModuleIndex(value);
                    bool moduleChanged = (ActiveModuleIndex != newModuleIndex);
                    ActiveModuleIndex = newModuleIndex;

                    if(hadActiveChannel) {
                        if(ChannelUpdated != null) {
                            ChannelUpdated(this, new System.EventArgs());
                        }

                        if(moduleChanged) {
                            if(ModuleUpdated != null) {
                                ModuleUpdated(this, new System.EventArgs());
                            }
                        }
                    }
                    log.Infof("Set active channel index to {0}", value.ToString());
                }
            }
        }

        /// <summary>
        /// Index of the current module.
        /// </summary>
        public int ActiveModuleIndex { get; private set; }

        /// <summary>
        /// Converts a channel index to its alias.
        /// </summary>
        /// <param name="channelIndex">The index of the channel.</param>
        /// <returns>The alias of the channel.</returns>
        public int Alias(int channelIndex) {
            return _channels[channelIndex].alias;
        }

        /// <summary>
        /// The serial number of the channel.
        /// </summary>
        public string SerialNumber {
            get { return _channels[ActiveIndex].serial; }
            set { _channels[ActiveIndex].serial = value; }
        }

        /// <summary>
        /// The number of channels.
        /// </summary>
        public int Count {
            get { return _channels.Count; }
        }

        /// <summary>
        /// The number of modules.
        /// </summary>
        public int NumberModules {
            get { return _modules.Count; }
        }

        /// <summary>
        /// The number of channels in the current module.
        /// </summary>
        public int NumberChanPerModule {
            get { return _modules[ActiveModuleIndex].NumberOfChannels; }
        }

        /// <summary>
        /// Gets the maximum number of channels per module.
        /// </summary>
        public int MaxNumberChanPerModule {
            get { return _modules.Max(m => m.NumberOfChannels); }
        }

        /// <summary>
        /// Returns the first channel index in the current module.
        ///   If there are no channels, it is not valid to call this method.
        /// </summary>
        public int FirstChannelInModule() {
            return FirstChannelInModule(ActiveModuleIndex);
        }

        /// <summary>
        /// Returns the first channel index in the specified module.
        /// </summary>
        /// <param name="moduleIndex">The module to use.</param>
        /// <returns>The index of the first channel in the specified module; otherwise, -1 if
        ///   the first channel does not exist or is disabled.</returns>
        public int FirstChannelInModule(int moduleIndex) {
            if(moduleIndex >= NumberModules) {
                return INVALID;
            }
            int chanIndex = _modules[moduleIndex].FirstChannelIndex;
            if(IsDisabled(chanIndex)) {
                chanIndex = Next(chanIndex);
                if(ModuleIndex(chanIndex) != moduleIndex) {
                    return INVALID;
                }
            }
            return chanIndex;
        }

        /// <summary>
        /// Returns the last channel index in the current module.
        ///   If there are no channels, it is not valid to call this method.
        /// </summary>
        public int LastChannelInModule {
            get {
                int chanIndex = (
                    _modules[ActiveModuleIndex].FirstChannelIndex +
                    _modules[ActiveModuleIndex].NumberOfChannels
                    - 1);
                if(IsDisabled(chanIndex)) {
                    chanIndex = Previous(chanIndex);
                    if(ModuleIndex(chanIndex) != ActiveModuleIndex) {
                        return INVALID;
                    }
                }
                return chanIndex;
            }
        }

        /// <summary>
        /// Marks the channel with the specified index to be skipped.
        /// </summary>
        /// <param name="channelIndex">The channel index.</param>
        /// <param name="isSkipped">true to skip the channel; otherwise, false.</param>
        public void MarkSkipped(int channelIndex, bool isSkipped) {
            if(_channels[channelIndex].state == ChannelState.disabled) {
                return;
            }
            _channels[channelIndex].state = isSkipped ? ChannelState.skipped : ChannelState.enabled;
            OnChannelStateChange(new HandelChannelEventArgs(channelIndex, false, isSkipped));
        }

        /// <summary>
        /// Marks the channel with the specified index to be skipped.
        /// </summary>
        /// <param name="chanSkip">The channel index to skip.</param>
        public void MarkSkipped(int chanSkip) {
            MarkSkipped(chanSkip, true);
        }

        /// <summary>
        /// A binary representation as a string of the current skip status.
        /// </summary>
        public string SkipStatus {
            get {
                string hex = String.Empty;
                for(int chan = 0; chan < Count; chan++) {
                    hex = (_channels[chan].state == ChannelState.skipped ?
                        hex += "1" : hex += "0");
                }
                return hex;
            }
            set {
                _channelSkipStatus = value;
                InitializeSkipStatus();
            }
        }

        /// <summary>
        /// Marks the channels as being skipped based on a string that was set
        ///  before they were initialized.
        /// </summary>
        public void InitializeSkipStatus() {
            string skipChanHex = _channelSkipStatus;
            _channelSkipStatus = null;
            if(skipChanHex == null || skipChanHex.Length != Count) {
                return;
            }
            for(int chan = 0; chan < Count; chan++) {
                string skip = skipChanHex.Substring(0, 1);
                skipChanHex = skipChanHex.Substring(1, skipChanHex.Length - 1);
                if(skip == "1" && _channels[chan].state != ChannelState.disabled) {
                    _channels[chan].state = ChannelState.skipped;
                    OnChannelStateChange(new HandelChannelEventArgs(chan, false, true));
                }
            }
        }

        /// <summary>
        /// Sets the specified channel as being disabled or enabled.
        /// </summary>
        /// <param name="channelIndex">The index of the channel to be marked.</param>
        /// <param name="isDisabled">true to disable the channel; otherwise, false.</param>
        public void MarkDisabled(int channelIndex, bool isDisabled) {
            _channels[channelIndex].state = isDisabled ? ChannelState.disabled : ChannelState.enabled;
            OnChannelStateChange(new HandelChannelEventArgs(channelIndex, isDisabled, false));
        }

        /// <summary>
        /// Marks the specified channel as being disabled.
        /// </summary>
        /// <param name="channel">The index of the channel to be disabled.</param>
        public void MarkDisabled(int channel) {
            MarkDisabled(channel, true);
        }

        /// <summary>
        /// Determines if channel is enabled.
        /// </summary>
        /// <param name="channelIndex">The index of the channel.</param>
        /// <returns>true if the channel is enabled; otherwise, false.</returns>
        public bool IsEnabled(int channelIndex) {
            return _channels[channelIndex].state == ChannelState.enabled;
        }

        /// <summary>
        /// Determines if channel is skipped.
        /// </summary>
        /// <param name="channelIndex">The index of the channel.</param>
        /// <returns>true if the channel is skipped; otherwise, false.</returns>
        public bool IsSkipped(int channelIndex) {
            return _channels[channelIndex].state == ChannelState.skipped;
        }

        /// <summary>
        /// Determines if channel is disabled.
        /// </summary>
        /// <param name="channelIndex">The index of the channel.</param>
        /// <returns>true if the channel is disabled; otherwise, false.</returns>
        public bool IsDisabled(int channelIndex) {
            if(channelIndex == INVALID) {
                return false;
            }
            return _channels[channelIndex].state == ChannelState.disabled;
        }

        /// <summary>
        /// Gets the channel index from a channel alias string.
        /// </summary>
        /// <param name="chanAlias">The channel alias as a string.</param>
        /// <returns>The index of the channel corresponding to the specified alias; otherwise, -1 if none found.</returns>
        public int IndexFromAlias(string chanAlias) {
            return IndexFromAlias(int.Parse(chanAlias));
        }

        /// <summary>
        /// Gets the channel index from a channel alias.
        /// </summary>
        /// <param name="chanAlias">The channel alias.</param>
        /// <returns>The index of the channel corresponding to the specified alias; otherwise, -1 if none found.</returns>
        public int IndexFromAlias(int chanAlias) {
            for(int channelIndex = 0; channelIndex < Count; channelIndex++) {
                if(_channels[channelIndex].alias == chanAlias) {
                    return channelIndex;
                }
            }
            return INVALID;
        }

        /// <summary>
        /// Returns the channel index of the first enabled channel of the next module,
        ///   or -1 if there is no next module.
        /// </summary>
        /// <param name="channelIndex">The index of the channel for which to determine the next module.</param>
        /// <returns>The value of the first channel of the next module.</returns>
        public int NextModule(int channelIndex) {
            // Error checking.
            if(channelIndex < 0 || channelIndex >= Count) {
                return INVALID;
            }

            int moduleIndex = ModuleIndex(channelIndex) + 1;
            // If there is no next module, return -1.
            if(moduleIndex >= NumberModules) {
                return INVALID;
            }
            int nextChanIndex = _modules[moduleIndex].FirstChannelIndex;
            if(IsDisabled(nextChanIndex)) {
                nextChanIndex = Next(nextChanIndex);
            }
            return nextChanIndex;
        }

        /// <summary>
        /// Returns the channel index of the next enabled channel
        ///   or -1 if there are no more channels.
        /// </summary>
        /// <param name="channelIndex">The index of the channel for which to determine the next channel.</param>
        /// <returns>The value of the next channel.</returns>
        public int Next(int channelIndex) {
            // Error checking.
            if(channelIndex < 0 || channelIndex >= Count) {
                return INVALID;
            }

            // Find first channel after current channel.
            int chanIndex = channelIndex + 1;
            for(; chanIndex < Count && !IsEnabled(chanIndex); chanIndex++) {
                // Empty
            }

            // If we got off the end of the array, return -1.
            if(chanIndex == Count) {
                return INVALID;
            }
            return chanIndex;
        }
        /// <summary>
        /// Gets the index of the first enabled channel of any module.
        /// </summary>
        public int First {
            get {
                if(!IsEnabled(0)) {
                    return Next(0);
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the channel index of the previous enabled channel
        ///   or -1 if there are no more channels.
        /// </summary>
        /// <param name="channelIndex">The index of the channel for which to determine the previous channel.</param>
        /// <returns>The value of the previous channel.</returns>
        public int Previous(int channelIndex) {
            // Error checking.
            if(channelIndex < 0 || channelIndex >= Count) {
                return INVALID;
            }

            // Find last channel before current channel.
            int chanIndex = channelIndex - 1;
            for(; chanIndex >= 0 && !IsEnabled(chanIndex); chanIndex--) {
                // Empty
            }

            // If we got off the end of the array, return -1.
            if(chanIndex < 0) {
                return INVALID;
            }

            return chanIndex;
        }

        /// <summary>
        /// Returns the channel index of the previous enabled channel
        ///   or -1 if there are no more channels.
        /// </summary>
        /// <returns>The value of the previous channel relative to the active channel.</returns>
        public int Previous() {
            return Previous(ActiveIndex);
        }

        /// <summary>
        /// Gets the index of the last enabled channel of any module.
        /// </summary>
        public int Last {
            get {
                if(!IsEnabled(Count - 1)) {
                    return Previous(Count - 1);
                }
                return Count - 1;
            }
        }

        /// <summary>
        /// Gets the index of the module to which a channel belongs.
        /// </summary>
        /// <param name="channelIndex">The index of a channel.</param>
        /// <returns>The index of the module to which a channel belongs.</returns>
        public int ModuleIndex(int channelIndex) {
            for(int moduleIndex = 0; moduleIndex < _modules.Count; moduleIndex++) {
                if(channelIndex < _modules[moduleIndex].FirstChannelIndex + _modules[moduleIndex].NumberOfChannels) {
                    return moduleIndex;
                }
            }
            throw new HandelException("Invalid channel index {0}", channelIndex);
        }

        /// <summary>
        /// Converts a modChan value to channel index for module moduleIndex.
        /// </summary>
        /// <param name="moduleIndex">The index of the module containing the channel.</param>
        /// <param name="modChan">The channel offset within the module, beginning at zero.</param>
        /// <returns>The adjusted channel value.</returns>
        public int FromModChan(int moduleIndex, int modChan) {
            return _modules[moduleIndex].FirstChannelIndex + modChan;
        }

        /// <summary>
        /// Converts a channel offset within a module from the Handel format.
        /// </summary>
        /// <param name="modChan">The channel offset within the module, beginning at zero.</param>
        /// <returns>The adjusted channel value.</returns>
        public int FromModChan(int modChan) {
            return FromModChan(ActiveModuleIndex, modChan);
        }

        /// <summary>
        /// Converts the channel index into the module channel index for the Handel files.
        /// </summary>
        /// <param name="channelIndex">The index of the channel.</param>
        /// <returns>The adjusted channel value.</returns>
        public int ToModChan(int channelIndex) {
            int moduleIndex = ModuleIndex(channelIndex);
            return channelIndex - _modules[moduleIndex].FirstChannelIndex;
        }

        /// <summary>
        /// Performs the specified action for each module in the channel array.
        /// </summary>
        /// <param name="action">The action to be performed for each module.</param>
        public void DoEachModule(Action<int> action) {
            for(int chanIndex = First; chanIndex != INVALID; chanIndex = NextModule(chanIndex)) {
                action.Invoke(chanIndex);
            }
        }

        /// <summary>
        /// Performs the specified action for each channel in the channel array.
        /// </summary>
        /// <param name="action">The action to be performed for each channel.</param>
        public void DoEachChannel(Action<int> action) {
            for(int chanIndex = First; chanIndex != INVALID; chanIndex = Next(chanIndex)) {
                action.Invoke(chanIndex);
            }
        }
    }
}
