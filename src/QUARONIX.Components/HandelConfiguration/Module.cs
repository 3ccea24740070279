/*
 * Describes one hardware module in the configuration file: its connection settings, channel count,
 * firmware reference and an ordered set of named acquisition values. ToString writes the module
 * section body, with the interface deciding which address fields appear. The acquisition values
 * are kept in a linked list in insertion order. Setting an existing name updates its value in
 * place, so each name appears at most once, and ExportAcquisitionValues writes them in that order.
 */
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Text;
using System.Collections.Generic;

namespace QUARONIX.Components.HandelConfiguration
{
    public class Module
    {
        private LinkedList<AcquisitionItem> _AcquisitionValues;

        public Module(BoardType type, BoardVariant variant)
        {
            Type = type;
            Variant = variant;
            // This starting count comes from the board type, for example 4 for mercury4.
            // Modules.AddModule may replace it with a fixed per-module count.
            NumberOfChannels = Board.ChannelsPerModule(Type, Variant);
            _AcquisitionValues = new LinkedList<AcquisitionItem>();
        }

        public string Alias { get; set; }
        public BoardType Type { get; private set; }
        public BoardVariant Variant { get; private set; }
        public Firmware Firmware { get; set; }
        /// <summary>
        /// Modules.AddModule copies this into the firmware's AdditionalInfo, so non-udxp modules
        /// clear that text to null. The udxp text has no line end after its last line.
        /// </summary>
        public string FirmwareInfo
        {
            get
            {
                if (Type != BoardType.udxp)
                    return null;
                return "ptrr = 1\r\nmin_peaking_time = 0.0\r\nmax_peaking_time = 1.0\r\n" +
                    "fippi = ignore.fip\r\ndsp = ignore.dsp\r\nnum_filter = 0";
            }
        }

        /// <summary>
        /// A null type returns false; otherwise the board's own rule (Board.NeedsFdd) decides, so
        /// udxp and falconxn need no firmware file.
        /// </summary>
        public static bool IsFirmwareRequired(BoardType? type)
        {
            if (type.HasValue)
                return new Board(type.Value, BoardVariant.none).NeedsFdd;
            return false;
        }

        [Category("module definitions"), Description("interface")]
        public Interface ModuleInterface { get; set; }
        [Category("module definitions"), Description("device_number")]
        public int DeviceNumber { get; set; }
        [Category("module definitions"), Description("pci_bus")]
        public int Bus { get; set; }
        [Category("module definitions"), Description("pci_slot")]
        public int Slot { get; set; }
        [Category("module definitions"), Description("com_port")]
        public int Port { get; set; }
        [Category("module definitions"), Description("baud_rate")]
        public int BaudRate { get; set; }
        [Category("module definitions"), Description("inet_address")]
        public IPAddress InetAddress { get; set; }
        [Category("module definitions"), Description("inet_port")]
        public int InetPort { get; set; }
        [Category("module definitions"), Description("inet_timeout")]
        public int InetTimeout { get; set; }
        [Category("module definitions"), Description("number_of_channels")]
        public int NumberOfChannels { get; set; }
        
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(string.Format("alias = {0}\r\n", Alias));
            builder.Append(string.Format("module_type = {0}\r\n", Type.ToString()));
            builder.Append(string.Format("interface = {0}\r\n", ModuleInterface.ToString()));

            // Only pxi, serial and inet have cases of their own; any other interface, usb2 for
            // example, writes device_number.
            switch (ModuleInterface)
            {
                case Interface.pxi:
                    builder.Append(string.Format("pci_bus = {0}\r\n", Bus));
                    builder.Append(string.Format("pci_slot = {0}\r\n", Slot));
                    break;
                case Interface.serial:
                    builder.Append(string.Format("com_port = {0}\r\n", Port));
                    builder.Append(string.Format("baud_rate = {0}\r\n", BaudRate));
                    break;
                case Interface.inet:
                    // string.Format writes a null address as an empty value.
                    builder.Append(string.Format("inet_address = {0}\r\n", InetAddress));
                    builder.Append(string.Format("inet_port = {0}\r\n", InetPort));
                    builder.Append(string.Format("inet_timeout = {0}\r\n", InetTimeout));
                    break;
                default:
                    builder.Append(string.Format("device_number = {0}\r\n", DeviceNumber));
                    break;
            }
            builder.Append(string.Format("number_of_channels = {0}\r\n", NumberOfChannels));
            return builder.ToString();
        }

        public string ExportAcquisitionValues(bool includePerModule, string formatString)
        {
            StringBuilder builder = new StringBuilder();
            foreach (AcquisitionItem item in _AcquisitionValues)
            {
                // Per-module items are written only when includePerModule is true, which
                // ConfigurationFile passes for channel 0 alone.
                if (item.IsPerModule && !includePerModule)
                    continue;
                // formatString formats the value in the invariant culture, as the library reads it.
                builder.AppendFormat("{0} = {1}\r\n", item.Name, string.Format(CultureInfo.InvariantCulture, formatString, item.Value));
            }
            return builder.ToString();
        }

        public bool HasAcquisitionValues { get { return _AcquisitionValues.Count > 0; } }

        public void SetAcquisitionValue(string acqName, double acqValue, bool isPerModule)
        {
            // When the name already exists, only its value changes and its original per-module
            // flag stays. Setting a per-module name again with false leaves it per-module.
            foreach (AcquisitionItem item in _AcquisitionValues)
            {
                if (item.Name == acqName)
                {
                    item.Value = acqValue;
                    return;
                }
            }
            _AcquisitionValues.AddLast(new AcquisitionItem(acqName, acqValue, isPerModule));
        }

        public void RemoveAcquisitionValue(string acqName)
        {
            foreach (AcquisitionItem item in _AcquisitionValues)
            {
                if (item.Name == acqName)
                {
                    // Returning right after Remove stops the enumeration at once, so the changed
                    // list is never enumerated further.
                    _AcquisitionValues.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// notFound lets a caller tell a missing name apart from a stored value of 0.0, since both
        /// return 0.0.
        /// </summary>
        public double GetAcquisitionValue(string acqName, ref bool notFound)
        {
            double value = 0.0;
            notFound = true;
            foreach (AcquisitionItem item in _AcquisitionValues)
            {
                if (item.Name == acqName)
                {
                    notFound = false;
                    value = item.Value;
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Value is settable so SetAcquisitionValue can update an entry without changing its
        /// position in the list.
        /// </summary>
        private class AcquisitionItem
        {
            public bool IsPerModule { get; private set; }
            public string Name { get; private set; }
            public double Value { get; set; }

            public AcquisitionItem(string name, double value, bool isPerModule)
            {
                Name = name;
                Value = value;
                IsPerModule = isPerModule;
            }
        }
    }
}
