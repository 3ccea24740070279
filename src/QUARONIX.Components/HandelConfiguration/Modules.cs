/*
 * Keeps the module list for one configuration; all modules share one board type, variant and
 * interface. It also keeps the shared Detector's channel count equal to the sum of the modules'
 * channel counts. Setting Type clears the list. Setting ChannelsPerModule to a positive value
 * overrides every module's count. Clear and other methods inherited from List do not recount, so
 * ConfigurationFile recounts before saving.
 */
using System.Collections.Generic;

namespace QUARONIX.Components.HandelConfiguration
{
    public class Modules : List<Module>
    {
        private Detector _Detector;
        private BoardType _Type;
        private Interface _ModuleInterface;
        private int _ChannelsPerModule;

        public Modules(Detector detector)
        {
            _Detector = detector;
        }

        public BoardType Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                // After setting module type all previously existing modules are gone
                Clear();
            }
        }

        public BoardVariant Variant { get; set; }

        public int ChannelsPerModule
        {
            get { return _ChannelsPerModule; }
            set
            {
                _ChannelsPerModule = value;
                // A value of zero or less leaves each module's own count unchanged, yet the
                // detector total is still recounted.
                if (value > 0)
                    foreach (Module module in this)
                        module.NumberOfChannels = value;
                RecountDetectorChannels();
            }
        }

        internal void RecountDetectorChannels()
        {
            int numberOfChannels = 0;
            foreach (Module module in this)
                numberOfChannels += module.NumberOfChannels;
            _Detector.NumberOfChannels = numberOfChannels;
        }

        /// <summary>
        /// This updates the modules already in the list; AddModule copies the value into modules
        /// added later.
        /// </summary>
        public Interface ModuleInterface
        {
            get { return _ModuleInterface; }
            set
            {
                _ModuleInterface = value;
                foreach (Module module in this)
                    module.ModuleInterface = value;
            }
        }

        public string ProductType
        {
            get { return Board.ProductType(Type, Variant); }
        }

        public Module AddModule(Firmware firmware)
        {
            Add(new Module(Type, Variant));
            Module module = this[Count - 1];
            module.Firmware = firmware;
            module.ModuleInterface = _ModuleInterface;

            // Count is read after Add, so aliases are 1-based: the first module is "module1".
            module.Alias = string.Format("module{0}", Count);

            // Every added module overwrites the shared firmware's AdditionalInfo, so the last
            // module added decides it.
            firmware.AdditionalInfo = module.FirmwareInfo;
            // Device numbers continue from the previous module. The first module keeps 0, and the
            // next gets 1, unless a caller sets a number afterwards.
            if (Count > 1)
                module.DeviceNumber = this[Count - 2].DeviceNumber + 1;
            if (ChannelsPerModule > 0)
                module.NumberOfChannels = ChannelsPerModule;
                
            RecountDetectorChannels();
            return module;
        }
    }
}
