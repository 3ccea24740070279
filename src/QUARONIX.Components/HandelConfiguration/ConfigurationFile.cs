/*
 * Builds an in-memory model of a hardware setup (one shared detector, a list of firmware sets and
 * a list of modules with optional per-channel default acquisition values) and writes it out as a
 * sectioned text file. The constructor hands the Detector to Modules, which keeps the detector's
 * channel total equal to the sum over all modules. Firmware index 0 is created at construction;
 * FirmwareInfo, FirmwarePath and both AddModule overloads rely on it. SaveSystem recounts
 * channels, then writes the detector, firmware, default and module sections in that order.
 */
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace QUARONIX.Components.HandelConfiguration
{
    public class ConfigurationFile
    {
        private List<Firmware> _firmwares;
        /// <summary>
        /// This same instance is passed to Modules, which writes its NumberOfChannels whenever
        /// modules or channel counts change.
        /// </summary>
        private Detector _Detector = new Detector();

        public ConfigurationFile(Interface moduleInterface, BoardType type, BoardVariant variant)
        {
            Modules = new Modules(_Detector);
            Modules.ModuleInterface = moduleInterface;
            // The Type setter clears the module list. That is harmless here because the list is
            // still empty.
            Modules.Type = type;
            Modules.Variant = variant;
            _firmwares = new List<Firmware>();
            // Firmware index 0 must exist before any AddModule call or any read of FirmwareInfo or
            // FirmwarePath, since all of them index _firmwares[0].
            AddFirmware();
        }

        public int NumberOfModules { get { return Modules.Count; } }
        public int NumberOfDetectorChannels { get { return _Detector.NumberOfChannels; } }
        private Modules Modules { get; set; }
        public Detector Detector { get { return _Detector; } }

        [Category("General"), Description("Path of the configuration file")]
        public string Path { get; set; }

        /// <summary>
        /// Modules.AddModule overwrites firmware 0's AdditionalInfo with the new module's
        /// FirmwareInfo, so a value set here before adding a module is replaced.
        /// </summary>
        [Category("Firmware"), Description("Non-standard firmware info to be written to file")]
        public string FirmwareInfo
        {
            get { return _firmwares[0].AdditionalInfo; }
            set { _firmwares[0].AdditionalInfo = value; }
        }

        [Category("Firmware"), Description("Path of the FDD firmware file")]
        public string FirmwarePath
        {
            get { return _firmwares[0].FileName; }
            set { _firmwares[0].FileName = value; }
        }

        [Category("General"), Description("Product type assoicated with board type")]
        public string ProductType
        {
            get { return Modules.ProductType; }
        }

        [Category("detector definitions"), Description("type")]
        public bool DetectorTypeIsReset
        {
            get { return _Detector.Type == DetectorType.reset; }
            set { _Detector.Type = value ? DetectorType.reset : DetectorType.rc_feedback; }
        }
        
        /// <summary>
        /// Modules.AddModule has already given the module the previous module's device number plus
        /// one; this overload then replaces that number with the one passed in.
        /// </summary>
        public Module AddModule(int deviceNumber)
        {
            Module module = Modules.AddModule(_firmwares[0]);
            module.DeviceNumber = deviceNumber;
            return module;
        }
        
        public Module AddModule()
        {
            return Modules.AddModule(_firmwares[0]);
        }

        public void ClearModules()
        {
            Modules.Clear();
        }

        /// <summary>
        /// Returns the new firmware's index, while its alias is 1-based. A second call after
        /// construction returns 1 and creates "firmware2".
        /// </summary>
        public int AddFirmware()
        {
            Firmware fw = new Firmware(_firmwares.Count);
            _firmwares.Add(fw);
            return _firmwares.Count - 1;
        }

        public void SetFirmwarePath(int index, string filename)
        {
            _firmwares[index].FileName = filename;
        }

        public string GetFirmwarePath(int index)
        {
            return _firmwares[index].FileName;
        }

        /// <summary>
        /// Both indexes go to List indexers, so an out-of-range value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetModuleFirmware(int moduleIndex, int firmwareIndex)
        {
            Modules[moduleIndex].Firmware = _firmwares[firmwareIndex];
        }

        public void RemoveAcquisitionValue(string acqName)
        {
            foreach (Module module in Modules)
                module.RemoveAcquisitionValue(acqName);
        }

        /// <summary>
        /// Applies the value to every module. Setting a name that already exists only replaces its
        /// value and keeps its original per-module flag.
        /// </summary>
        public void SetAcquisitionValue(string acqName, double acqValue)
        {
            SetAcquisitionValue(acqName, acqValue, false);
        }

        /// <summary>
        /// Per-module values are written only in the defaults section of each module's channel 0.
        /// </summary>
        public void SetPerModuleAcquisitionValue(string acqName, double acqValue)
        {
            SetAcquisitionValue(acqName, acqValue, true);
        }

        private void SetAcquisitionValue(string acqName, double acqValue, bool isPerModule)
        {
            foreach (Module module in Modules)
                module.SetAcquisitionValue(acqName, acqValue, isPerModule);
        }

        /// <summary>
        /// Reads from the first module only, and throws if there are no modules. When the name is
        /// absent, notFound becomes true and 0.0 is returned.
        /// </summary>
        public double GetAcquisitionValue(string acqName, ref bool notFound)
        {
            return Modules[0].GetAcquisitionValue(acqName, ref notFound);
        }

        /// <summary>
        /// Returns true whenever it completes. A failure while writing throws instead of returning
        /// false. Any existing file at confPath is overwritten.
        /// </summary>
        public bool SaveSystem(string confPath)
        {
            StringBuilder builder = new StringBuilder();
            // A module's channel count may have been set after it was added.
            Modules.RecountDetectorChannels();

            WriteSectionName(builder, "detector definitions");
            WriteSectionStart(builder, 0);
            builder.Append(_Detector.ToString());
            WriteSectionEnd(builder, 0);

            WriteSectionName(builder, "firmware definitions");

            for (int k = 0; k < _firmwares.Count; k++)
            {
                WriteSectionStart(builder, k);
                builder.Append(_firmwares[k].ToString());
                WriteSectionEnd(builder, k);
            }

            WriteAcquisitionValues(builder);

            WriteSectionName(builder, "module definitions");
            // count is a channel index running across all modules. With two 4-channel modules,
            // channel 0 of the second module gets alias 4 and detector "detector1:4".
            int count = 0;
            for (int i = 0; i < Modules.Count; i++)
            {
                WriteSectionStart(builder, i);
                builder.Append(Modules[i].ToString());

                for (int c = 0; c < Modules[i].NumberOfChannels; c++)
                {
                    builder.Append(string.Format("channel{0}_alias = {1}\r\n", c, count));
                    builder.Append(string.Format("channel{0}_detector = {1}:{2}\r\n", c,
                        _Detector.Alias, count));
                    builder.Append(string.Format("firmware_set_chan{0} = {1}\r\n", c,
                        Modules[i].Firmware.Alias));
                    // The name written here, defaults_{module alias}_{c}, matches the alias
                    // written by WriteAcquisitionValues only while module aliases keep their
                    // generated "module{n}" form.
                    builder.Append(string.Format("default_chan{0} = defaults_{1}_{2}\r\n", c, Modules[i].Alias, c));
                    count++;
                }
                WriteSectionEnd(builder, i);
            }

            using (StreamWriter writer = new StreamWriter(confPath))
                writer.Write(builder.ToString());

            return true;
        }

        /// <summary>
        /// Writes nothing, not even the section header, when no module holds any acquisition value.
        /// </summary>
        private void WriteAcquisitionValues(StringBuilder builder)
        {
            bool isNotEmpty = false;
            foreach (Module module in Modules)
            {
                if (module.HasAcquisitionValues)
                {
                    isNotEmpty = true;
                    break;
                }
            }

            if (!isNotEmpty)
                return;

            // AppendLine ends lines with Environment.NewLine, while the rest of the file uses
            // explicit "\r\n".
            builder.AppendLine("***** Generated by Handel -- DO NOT MODIFY *****");
            WriteSectionName(builder, "default definitions");
            int count = 0;
            for (int i = 0; i < Modules.Count; i++)
            {
                for (int c = 0; c < Modules[i].NumberOfChannels; c++)
                {
                    // Section numbers count channels across all modules, so they match the
                    // count-based aliases in the module section.
                    WriteSectionStart(builder, count);
                    builder.AppendFormat("alias = defaults_module{0}_{1}\r\n", i + 1, c);
                    // Per-module values go only into channel 0's section. Every value is written
                    // with six decimals, so 2.5 becomes "2.500000".
                    builder.Append(Modules[i].ExportAcquisitionValues(c == 0, "{0:0.000000}"));
                    WriteSectionEnd(builder, count);
                    count++;
                }
            }
            builder.AppendLine("***** End of Generated Information *****");
            builder.AppendLine();
        }

        /// <summary>
        /// Each section is a bracketed name followed by numbered START/END blocks, each ended by a
        /// blank line.
        /// </summary>
        private void WriteSectionName(StringBuilder sb, string name)
        {
            sb.Append(string.Format("[{0}]\r\n\r\n", name));
        }
        
        private void WriteSectionStart(StringBuilder sb, int index)
        {
            sb.Append(string.Format("START #{0}\r\n", index));
        }
        
        private void WriteSectionEnd(StringBuilder sb, int index)
        {
            sb.Append(string.Format("END #{0}\r\n\r\n", index));
        }
    }
}
