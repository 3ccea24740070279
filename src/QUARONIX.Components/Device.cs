/*
 * Describes one detected acquisition board or hardware entry and puts lists of them in order. A
 * Device is filled in one of two ways. The enumeration code uses the raw hardware-ID constructor.
 * The per-interface constructors each route through Initialize to set the shared fields. Callers
 * then fill in Location, the USB hub and port, or the PXI slot afterwards. The Match methods test
 * the hardware ID, and the DeviceSort comparers order devices first by interface and then by the
 * location field that suits that interface.
 */
namespace QUARONIX.Components
{
    using System;
    using System.Net;

    /// <summary>
    /// Fields are public and mutable, and discovery code sets Type, Interface, Variant and PxiSlot
    /// after construction, so a Device holds whatever the last writer stored.
    /// </summary>
    public class Device
    {
        public BoardType Type;
        public BoardVariant Variant;
        public Interface Interface;
        public string ProductName;
        public string HardwareId;
        public string InstanceID;
        public string Location;
        /// <summary>
        /// Meaning depends on the constructor. For USB boards it is the index in the full USB
        /// device list, and for the PCI constructor it is the given device number. The serial
        /// constructor leaves it 0 and stores the COM number in Port.
        /// </summary>
        public int Number;
        /// <summary>
        /// Null when the slot could not be resolved; ComparePxiSlot then falls back to PCI bus and
        /// PCI slot.
        /// </summary>
        public int? PxiSlot;
        public int PciBus;
        public int PciSlot;
        public int Baud;
        public int Port;
        public int UsbHub;
        public int UsbPort;
        public int NumberChannels;
        public IPAddress InetAddress;
        public int InetPort;
        public int InetTimeout;
        public bool Selected;

        /// <summary>
        /// Raw form used during enumeration: only the two IDs are set, so Type, Interface and every
        /// other field keep their defaults until the caller fills them.
        /// </summary>
        public Device(string hardwareId, string instanceID)
        {
            this.HardwareId = hardwareId;
            this.InstanceID = instanceID;
        }

        /// <summary>
        /// USB type device
        /// </summary>
        /// <param name="type"></param>
        /// <param name="deviceNumber"></param>
        public Device(BoardType type, int deviceNumber)
        {
            // Initialize sets Number from its default of 0, so the device number has to be
            // assigned after the call.
            this.Initialize(type, Interface.usb2);
            this.Number = deviceNumber;
        }

        /// <summary>
        /// PCI type device
        /// </summary>
        /// <param name="type"></param>
        /// <param name="device_number"></param>
        /// <param name="bus"></param>
        /// <param name="slot"></param>
        public Device(BoardType type, int device_number, int bus, int slot)
        {
            // The number, bus and slot reach Initialize positionally; PxiSlot is not set here and
            // stays null.
            this.Initialize(type, Interface.pxi, BoardVariant.none, device_number, bus, slot, 0, 0, 0, null, 0, 0);
        }

        /// <summary>
        /// RS232 type device
        /// </summary>
        /// <param name="type"></param>
        /// <param name="port"></param>
        /// <param name="baud"></param>
        public Device(BoardType type, int port, int baud)
        {
            // The port and baud go in as the port and baud arguments, while Number stays 0.
            this.Initialize(type, Interface.serial, BoardVariant.none, 0, 0, 0, port, baud, 0, null, 0, 0);
            this.Port = port;
        }

        public Device(BoardType type, BoardVariant variant, Interface iface, int deviceNumber)
        {
            this.Initialize(type, iface, variant, deviceNumber, 0, 0, 0, 0, 0, null, 0, 0);
            this.Number = deviceNumber;
        }

        /// <summary>
        /// INET type devices
        /// </summary>
        /// <param name="type"></param>
        /// <param name="numberChannels"></param>
        /// <param name="inetAddress"></param>
        /// <param name="inetPort"></param>
        /// <param name="inetTimeout"></param>
        public Device(BoardType type, int numberChannels, IPAddress inetAddress, int inetPort, int inetTimeout)
        {
            // number_channels receives 0 from the positional arguments, so the channel count is
            // only kept because it is stored after this call.
            this.Initialize(type, Interface.inet, 0, 0, 0, 0, 0, 0, 0, inet_address: inetAddress, inet_port: inetPort, inet_timeout: inetTimeout);

            this.NumberChannels = numberChannels;
        }

        /// <summary>
        /// Setup the common fields.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="iface"></param>
        private void Initialize(BoardType type, Interface iface, BoardVariant variant = 0, int device_number = 0, int bus = 0, int slot = 0, int port = 0, int baud = 0, int number_channels = 0, IPAddress inet_address = null, int inet_port = 0, int inet_timeout = 0)
        {
            // Every field listed here is overwritten, and Selected is reset to false. HardwareId,
            // InstanceID, ProductName, Location, PxiSlot, UsbHub and UsbPort keep their previous
            // values.
            this.Type = type;
            this.Variant = variant;
            this.Interface = iface;
            this.Number = device_number;
            this.PciBus = bus;
            this.PciSlot = slot;
            this.Baud = baud;
            this.Port = port;
            this.InetAddress = inet_address;
            this.InetTimeout = inet_timeout;
            this.InetPort = inet_port;
            this.NumberChannels = number_channels;
            this.Selected = false;
        }

        /// <summary>
        /// Does a case-insensitive substring test against each entry and returns true on the first
        /// hit; an empty array gives false. HardwareId must be non-null, which only the
        /// (hardwareId, instanceID) constructor provides.
        /// </summary>
        public bool MatchVids(string[] vids)
        {
            foreach (string vid in vids)
            {
                if (this.HardwareId.ToUpper().Contains(vid.ToUpper()))
                {
                    return true;
                }
            }
            return false;
        }

        public bool MatchPid(string pid)
        {
            // Uses the same substring rule as MatchVids, so "PID_07" would also match a hardware
            // ID containing "PID_0702".
            return this.HardwareId.ToUpper().Contains(pid.ToUpper());
        }

        public bool MatchType(BoardType type, Interface iface)
        {
            return this.Type == type && this.Interface == iface;
        }

        public override string ToString()
        {
            // The instance ID, when present, is the display text; otherwise a summary of type,
            // variant, interface and location is built.
            if (!string.IsNullOrEmpty(this.InstanceID))
            {
                return this.InstanceID;
            }
            return string.Format("Device type {0}, variant {1}, interface {2}, location {3}", this.Type, this.Variant, this.Interface, this.Location);
        }
    }

    /// <summary>
    /// Comparers with the Comparison&lt;Device&gt; shape, so they can be passed to List.Sort. Each
    /// one treats null as smaller than any device and two nulls as equal.
    /// </summary>
    public static class DeviceSort
    {
        /// <summary>
        /// Device comparison for sorting based on interface type then location.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int CompareInterfaceLocation(Device x, Device y)
        {
            if (x == null)
            {
                if (y != null)
                    return -1;
                return 0;
            }
            if (y == null)
                return 1;

            // The enum order of the interfaces decides first, so all devices of one interface end
            // up together.
            int cmpIntf = x.Interface.CompareTo(y.Interface);
            if (cmpIntf != 0)
                return cmpIntf;

            // Both devices share x's interface at this point, so the per-interface field of either
            // one is the right one to compare.
            switch (x.Interface)
            {
                case Interface.usb2:
                    return CompareDevicesUsbLocation(x, y);
                case Interface.pxi:
                    return ComparePxiSlot(x, y);
                case Interface.serial:
                    return x.Port.CompareTo(y.Port);
                case Interface.inet:
                    if (x.InetAddress.Equals(y.InetAddress))
                        return x.InetPort.CompareTo(y.InetPort);

                    return x.InetAddress.ToString().CompareTo(y.InetAddress.ToString());
                default:
                    // Any other interface falls back to the instance ID text.
                    return x.InstanceID.CompareTo(y.InstanceID);
            }
        }

        /// <summary>
        /// Device comparison for sorting based on USB Location.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int CompareDevicesUsbLocation(Device x, Device y)
        {
            if (x == null)
            {
                if (y != null)
                    return -1;
                return 0;
            }
            if (y == null)
                return 1;

            // Hub number decides first, then port: hub 1 port 4 sorts before hub 2 port 1.
            int hubCompare = x.UsbHub.CompareTo(y.UsbHub);
            if (hubCompare != 0)
                return hubCompare;

            return x.UsbPort.CompareTo(y.UsbPort);
        }

        /// <summary>
        /// Device comparison for sorting based on PXI Slot.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int ComparePxiSlot(Device x, Device y)
        {
            if (x == null)
            {
                if (y != null)
                    return -1;
                return 0;
            }
            if (y == null)
                return 1;

            // Resolved PXI slots are used only when both devices have one. If either is null, PCI
            // bus and then PCI slot decide, e.g. bus 3 slot 9 before bus 4 slot 2.
            if (x.PxiSlot.HasValue && y.PxiSlot.HasValue)
            {
                return x.PxiSlot.Value.CompareTo(y.PxiSlot.Value);
            }

            int busCompare = x.PciBus.CompareTo(y.PciBus);
            if (busCompare != 0)
                return busCompare;

            return x.PciSlot.CompareTo(y.PciSlot); 
        }
    }
}
