/*
 * Finds attached boards of a given type over USB, PXI/PCI, RS232 serial or network and returns
 * them as Device lists. USB and PXI discovery both go through EnumDeviceInfo, which walks the
 * Windows setup device list and keeps entries of one setup class whose hardware ID contains a
 * vendor string. The USB path then filters by product-ID strings, and the PXI path maps bus and
 * slot to a chassis slot from the PXI system file. Serial boards are found by probing each COM
 * port at several baud rates, and network boards come from a UDP discovery. USB device numbers and
 * variants rest on a device's position in a fresh enumeration, so results agree only while that
 * order holds.
 */
namespace QUARONIX.Components
{
    using Microsoft.Win32.SafeHandles;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    public static class HandelDevices
    {
        /// <summary>
        /// The first GUID opens the device-interface set for the USB scan, and the second is the
        /// setup class USB entries must have. The third is the setup class the PXI scan matches
        /// while enumerating all classes.
        /// </summary>
        private static Guid DEV_INTERFACE_CLASS_CYPRESS = new Guid("{AE18AA60-7F6A-11d4-97DD-00010229B959}");
        private static Guid DEV_CLASS_QUARONIX_USB2 = new Guid("{36FC9E60-C465-11CF-8056-444553540000}");
        private static Guid DEV_CLASS_PLX_9054 = new Guid("{4d36e97e-e325-11ce-bfc1-08002be10318}");

        //----------------------------------------------------------------------------//
        private static List<Device> EnumDeviceInfo(Guid? interfaceClass, Guid setupClass,
            string vid, bool getPciInfo = false)
        {
            List<Device> foundDevices = new List<Device>();

            IntPtr deviceInfoSet = IntPtr.Zero;
            // With an interface class, only present devices exposing that interface are listed.
            // Without one, present devices of every class are listed and the setup-class test
            // below does the narrowing.
            if (interfaceClass.HasValue)
            {
                Guid classGuid = interfaceClass.Value;
                deviceInfoSet = SetupAPI.SetupDiGetClassDevs(ref classGuid, null, IntPtr.Zero, SetupAPI.DIGCF.DIGCF_PRESENT | SetupAPI.DIGCF.DIGCF_DEVICEINTERFACE);
            }
            else
            {
                deviceInfoSet = SetupAPI.SetupDiGetClassDevs(IntPtr.Zero, null, IntPtr.Zero, SetupAPI.DIGCF.DIGCF_PRESENT | SetupAPI.DIGCF.DIGCF_ALLCLASSES);
            }
            SetupAPI.SP_DEVINFO_DATA deviceInfoData = new SetupAPI.SP_DEVINFO_DATA();
            // cbSize must hold the structure size before SetupDiEnumDeviceInfo will fill the
            // structure.
            deviceInfoData.cbSize = (UInt32)Marshal.SizeOf(deviceInfoData);

            // Shared output slot for every property read below; the PCI reads reset it to 0 first.
            object obj = string.Empty;
            int i = 0;
            bool ret = true;

            // Index i walks the set from 0 and the loop ends when no item exists at that index. A
            // failed hardware-ID or instance-ID read also breaks out, ending the whole scan with
            // the devices found so far instead of skipping that entry.
            while (ret)
            {
                //Get member
                ret = SetupAPI.SetupDiEnumDeviceInfo(deviceInfoSet, (UInt32)i, ref deviceInfoData);
                if (!ret)
                    break;

                i++;
                if (deviceInfoData.ClassGuid == setupClass)
                {
                    // Get the hardware ID
                    ret = SetupAPI.GetSetupRegSetting(deviceInfoSet, deviceInfoData, SetupAPI.SPDRP.SPDRP_HARDWAREID, ref obj);

                    if (!ret)
                        break;

                    // Upper-cased once so the vendor test further down is case-insensitive.
                    String hardwareID = obj.ToString().ToUpper();

                    // Get the location
                    string location = string.Empty;
                    // Location stays empty when the property cannot be read, which makes
                    // ParseLocation return null below.
                    if (SetupAPI.GetSetupRegSetting(deviceInfoSet, deviceInfoData, SetupAPI.SPDRP.SPDRP_LOCATION_INFORMATION, ref obj))
                    {
                        location = (string)obj;
                    }

                    UInt32 count = 0;
                    // The first call has no buffer and only reports the needed length in count; a
                    // zero length ends the scan.
                    ret = SetupAPI.SetupDiGetDeviceInstanceId(deviceInfoSet, ref deviceInfoData, null, 0, out count);
                    if (count == 0)
                        break;

                    // We have a reasonable buffer length, allocate it
                    StringBuilder sb = new StringBuilder((int)count);

                    // Get device id
                    ret = SetupAPI.SetupDiGetDeviceInstanceId(deviceInfoSet, ref deviceInfoData, sb, count, out count);
                    if (!ret)
                        break;

                    // An empty vid, as the USB scan passes, is contained in every string, so every
                    // entry of the setup class is kept.
                    if (hardwareID.Contains(vid.ToUpper()))
                    {
                        Device new_dev = new Device(hardwareID, sb.ToString());

                        new_dev.Location = location;
                        foundDevices.Add(new_dev);

                        if (getPciInfo)
                        {
                            obj = 0;
                            if (SetupAPI.GetSetupRegSetting(deviceInfoSet, deviceInfoData, SetupAPI.SPDRP.SPDRP_BUSNUMBER, ref obj))
                                new_dev.PciBus = Convert.ToInt32(obj);

                            if (SetupAPI.GetSetupRegSetting(deviceInfoSet, deviceInfoData, SetupAPI.SPDRP.SPDRP_ADDRESS, ref obj))
                                new_dev.PciSlot = Convert.ToInt32(obj) / 65536;
                        }

                        // Runs for every kept device, PCI ones included; only a location
                        // containing Port_#n and Hub_#n sets hub and port.
                        UsbLocation? loc = UsbLocation.ParseLocation(new_dev.Location);
                        if (loc != null)
                        {
                            new_dev.UsbHub = loc.Value.Hub;
                            new_dev.UsbPort = loc.Value.Port;
                        }
                    }
                }
                //End of device_info_data
            }
            // Cleanup
            SetupAPI.SetupDiDestroyDeviceInfoList(deviceInfoSet);

            return foundDevices;
        }

        //----------------------------------------------------------------------------//
        private static List<Device> FindQuaronixUsb2Devices()
        {
            // Returns every present device of the USB setup class in enumeration order; callers
            // treat a position in this list as the device number.
            return EnumDeviceInfo(DEV_INTERFACE_CLASS_CYPRESS, DEV_CLASS_QUARONIX_USB2, "");
        }

        //----------------------------------------------------------------------------//
        public static List<Device> FindDevices(BoardType type, int udpTimeout = FalconxDiscover.DEFAULT_UDP_TIMEOUT, bool skipRs232 = false)
        {
            // xmap and stj are scanned as PXI boards, mercury and dxpx10p as USB, udxp as both
            // serial and USB, and falconxn over the network; any other type throws.
            switch (type)
            {
                case BoardType.xmap:
                case BoardType.stj:
                    return FindPxiBoards(type);

                case BoardType.mercury:
                    List<Device> variantsB = FindUsb2Boards(type);
                    foreach (var device in variantsB)
                    {
                        // Each variant lookup enumerates the USB devices again and uses Number as
                        // an index into that new list.
                        device.Variant = GetUsb2Variant(device.Number, BoardType.mercury);
                    }
                    return variantsB;

                case BoardType.dxpx10p:
                    return FindUsb2Boards(type);

                case BoardType.udxp:
                    List<Device> variantsE = FindUsb2Boards(type);

                    List<Device> serialPorts;
                    // skipRs232 avoids opening and probing every COM port.
                    if (skipRs232)
                    {
                        serialPorts = new List<Device>();
                    }
                    else
                    {
                        serialPorts = FindSerialBoards(type);
                    }

                    foreach (Device dev in variantsE)
                    {
                        dev.Variant = GetUsb2Variant(dev.Number, BoardType.udxp);
                        // USB devices are appended after the serial ones, so serial boards lead
                        // the returned list.
                        serialPorts.Add(dev);
                    }
                    return serialPorts;

                case BoardType.falconxn:
                    return FindInetDevices(type, udpTimeout);

                default:
                    throw new Exception("Unsupported board type: " + type.ToString());
            }
        }

        /// <summary>
        /// True when the device at position deviceNumber in the full USB list carries one of the
        /// type's product IDs. An out-of-range number gives false, and so does a type with no
        /// product IDs.
        /// </summary>
        public static bool IsUsb2Board(BoardType boardType, int deviceNumber)
        {
            List<Device> foundDevices = FindQuaronixUsb2Devices();
            if (deviceNumber >= foundDevices.Count)
                return false;

            foreach (string pid in GetPids(boardType))
            {
                if (foundDevices[deviceNumber].MatchPid(pid))
                {
                    return true;
                }
            }
            return false;
        }

        private static List<Device> FindSerialBoards(BoardType boardType)
        {
            List<Device> boards = new List<Device>();

            // Rates are tried in this order; the first rate whose echo matches is kept and the
            // remaining ones are not tried.
            int[] baudRates = new int[] { 115200, 230400, 57600, 921600 };
            foreach (string port in SerialPort.GetPortNames())
            {


                foreach (int baud in baudRates)
                {
                    bool tryOtherBaudRate;
                    if (CheckIsMicroDxp(port, baud, out tryOtherBaudRate))
                    {
                        // Expects names like COM3, which gives port 3.
                        var number = int.Parse(port.Replace("COM", null));
                        Device newDev = new Device(boardType, number, baud);

                        newDev.InstanceID = port;
                        newDev.Location = port;
                        boards.Add(newDev);
                        break;
                    }
                    // Only a mismatch or timeout asks for another rate; an access or I/O error
                    // abandons the whole port.
                    if (!tryOtherBaudRate)
                        break;
                }
            }
            return boards;
        }

        /// <summary>
        /// Returns true only if the full probe comes back byte for byte. tryOtherBaudRate is true
        /// when the port opened but the reply was wrong or timed out. It is false when the port
        /// could not be used at all.
        /// </summary>
        private static bool CheckIsMicroDxp(string port, int baud, out bool tryOtherBaudRate)
        {
            // Send a probe sequence; the board answers by echoing the same bytes back.
            byte[] readAddr = new byte[] { 0x1b, (byte)'J', 4, 0, 0x0d, 0x0e, 0x0a, 0x0d, (byte)'J' };
            tryOtherBaudRate = false;
            using (SerialPort sp = new SerialPort(port, baud))
            {
                try
                {
                    sp.Open();
                    // The 100 ms timeout covers a single Read; ReadSerialPort adds its own overall
                    // limit.
                    sp.ReadTimeout = 100;

                    sp.Write(readAddr, 0, readAddr.Length);
                    // Bytes not received stay zero, and since the probe ends in a non-zero byte, a
                    // short echo never matches.
                    byte[] testBytes = ReadSerialPort(sp, readAddr.Length);
                    for (int i = 0; i < readAddr.Length; ++i)
                    {
                        if (testBytes[i] != readAddr[i])
                        {
                            tryOtherBaudRate = true;
                            return false;
                        }
                    }
                    return true;
                }
                catch (UnauthorizedAccessException)
                {
                    // The port could not be opened for this process, so no other rate is worth
                    // trying.
                    return false;
                }
                catch (TimeoutException)
                {
                    tryOtherBaudRate = true;
                    return false;
                }
                catch (IOException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Polls until numberBytes bytes arrive or about 500 ms pass, sleeping 20 ms whenever
        /// nothing is buffered. The buffer is returned either way, zero-filled past the bytes read,
        /// so the caller must check its contents.
        /// </summary>
        private static byte[] ReadSerialPort(SerialPort port, int numberBytes)
        {
            byte[] buffer = new byte[numberBytes];
            int bytesRead = 0;
            var timer = new PerformanceTimer();

            do
            {
                //if there are bytes to read, start reading in what's remaining
                int bytesToRead = port.BytesToRead;
                if (bytesToRead > 0)
                {
                    //read in the bytes that are available
                    bytesToRead = Math.Min(bytesToRead, numberBytes - bytesRead);
                    // The count is clamped to what is still missing so a longer reply cannot
                    // overrun the buffer; extra bytes stay in the port.
                    bytesRead += port.Read(buffer, bytesRead, bytesToRead);
                }
                else
                {
                    Thread.Sleep(20);
                }

                //break if all bytes read or the timeout is reached (500 milliseconds)
            } while (bytesRead < numberBytes && timer.ElapsedMS < 500);

            return buffer;
        }

        /// <summary>
        /// Returns list of boards which responded.
        /// </summary>
        /// <returns></returns>
        private static List<Device> FindInetDevices(BoardType type, int udpTimeout)
        {
            List<Device> devices = new List<Device>();

            // Discovery waits up to udpTimeout; each discovered entry becomes one device carrying
            // its channel count and IP address.
            var discoveredList = FalconxDiscover.Find(udpTimeout);
            foreach (var discovery in discoveredList)
            {
                // All discovered boards share the fixed port 8756 and a 1000 ms timeout; the type
                // argument is ignored and falconxn is used.
                Device new_dev = new Device(BoardType.falconxn, discovery.NumberChannels, discovery.IpAddress, FalconxDiscover.Xn.InetPort, FalconxDiscover.Xn.InetTimeout);
                // The serial number becomes InstanceID, so ToString shows it.
                new_dev.InstanceID = discovery.SerialNumber;
                new_dev.ProductName = discovery.ProductName;
                devices.Add(new_dev);
            }
            return devices;
        }

        /// <summary>
        /// Sends a single ping and reports true only for a Success status; timeout is passed to
        /// Ping.Send in milliseconds.
        /// </summary>
        public static bool IsInetDeviceConnected(BoardType type, IPAddress address, int timeout)
        {
            bool ret = false;

            using (Ping pingSender = new Ping())
            {
                PingReply reply = pingSender.Send(address, timeout);
                if (reply.Status == IPStatus.Success)
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Product-ID substrings per board type; a type without an entry yields an empty array, so
        /// no USB device matches it. The mercury and udxp lists include the PIDs of their variants,
        /// so those variants are found as ordinary boards of that type.
        /// </summary>
        private static string[] GetPids(BoardType boardType)
        {
            switch (boardType)
            {
                case BoardType.mercury:
                    return new string[] { "PID_0702", "PID_0780", "PID_0703", "PID_0781" };
                case BoardType.udxp:
                case BoardType.udxps:
                    return new string[] { "PID_0B01", "PID_0A01", "PID_0020", "PID_0C01" };
                case BoardType.dxpx10p:
                    return new string[] { "PID_0701" };
                default:
                    return new string[] { };
            }
        }

        /// <summary>
        /// Find USB boards of type boardType, connected to the system.
        /// </summary>
        /// <param name="boardType"></param>
        /// <returns></returns>
        private static List<Device> FindUsb2Boards(BoardType boardType)
        {
            List<Device> deviceList = FindQuaronixUsb2Devices();
            List<Device> boardsFound = new List<Device>();

            // Number is the index in the full USB list, not in the result: if the third of three
            // devices is the only match, it comes back with Number 2.
            for (int index = 0; index < deviceList.Count; ++index)
                foreach (string pid in GetPids(boardType))
                {
                    Device new_dev = deviceList[index];
                    if (new_dev.MatchPid(pid))
                    {
                        Device dev = new Device(boardType, index);

                        // Only the IDs and location fields are copied; HardwareId of the new
                        // device stays null.
                        dev.InstanceID = new_dev.InstanceID;
                        dev.Location = new_dev.Location;
                        dev.UsbHub = new_dev.UsbHub;
                        dev.UsbPort = new_dev.UsbPort;

                        boardsFound.Add(dev);
                    }
                }
            return boardsFound;
        }

        private static List<Device> FindPxiBoards(BoardType type)
        {
            List<Device> boardsFound = new List<Device>();

            // Each vendor string triggers a full scan of all classes. The hits keep their raw
            // hardware and PCI data and are relabelled as PXI boards of the requested type.
            foreach (string vid in GetVids(type))
            {
                List<Device> deviceList = EnumDeviceInfo(null, DEV_CLASS_PLX_9054, vid, getPciInfo: true);
                foreach (var dev in deviceList)
                {
                    dev.Interface = Interface.pxi;
                    dev.Type = type;
                    // Null when the bus and slot pair is not listed in the PXI system file.
                    dev.PxiSlot = GetPxiSlot(dev.PciBus, dev.PciSlot);
                    boardsFound.Add(dev);
                }
            }

            return boardsFound;
        }

        //----------------------------------------------------------------------------//
        public static int? GetPxiSlot(int pcibus, int pcidevice)
        {
            // Reads the PXI system file from the Windows directory (empty under Mono, where the
            // file is then looked for in the working directory).
            IniFile pxiFile = new IniFile(PxiIniPath);
            string sChassisStart = "PXI System";
            string sChassis = "ChassisList";
            string sSlotList = "SlotList";
            // ChassisList is a comma-separated list of chassis numbers. An empty entry, such as an
            // empty value splits into, ends the search with null.
            string[] slChassisList = pxiFile.GetIniString(sChassisStart, sChassis).Split(',');

            foreach (string chassisstr in slChassisList)
            {
                if (chassisstr == string.Empty)
                {
                    return null;
                }
                string sChassisGroup = "Chassis" + chassisstr;

                string[] slSlotList =
                    pxiFile.GetIniString(sChassisGroup, sSlotList).Split(',');

                foreach (string slotstr in slSlotList)
                {
                    // Section names follow the form Chassis1Slot3 for chassis 1, slot 3.
                    string sSlotGroup = sChassisGroup + "Slot" + slotstr.ToString();
                    string sPcibus = pxiFile.GetIniString(sSlotGroup, "PCIBusNumber");
                    string sPcidevice = pxiFile.GetIniString(sSlotGroup, "PCIDeviceNumber");


                    // Bus and device are compared as decimal text, so 5 matches "5" but not "05".
                    if (pcibus.ToString() == sPcibus && pcidevice.ToString() == sPcidevice)
                    {
                        // The slot number written in SlotList is returned, not its position in the
                        // list.
                        return int.Parse(slotstr);
                    }
                }
            }
            return null;
        }

        //----------------------------------------------------------------------------//
        static string PxiIniPath
        {
            get
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                return Path.Combine(path, "pxisys.ini");
            }
        }

        /// <summary>
        /// Vendor substrings per board type; FindPxiBoards, the caller here, uses the stj and xmap
        /// entries.
        /// </summary>
        static string[] GetVids(BoardType boardType)
        {
            switch (boardType)
            {
                case BoardType.mercury:
                    return new string[] { "VID_10E9" };
                case BoardType.udxp:
                case BoardType.udxps:
                    return new string[] { "VID_10E9", "VID_20BD" };
                case BoardType.stj:
                    return new string[] { "VEN_10B5" };
                case BoardType.xmap:
                    return new string[] { "VEN_1C40" };
                case BoardType.dxpx10p:
                    return new string[] { "VID_10E9" };
                default:
                    return new string[] { };
            }
        }

        /// <summary>
        /// USB type VIDs supported by Handel.
        /// </summary>
        static string[] Usb2Vids
        {
            get
            {
                return new string[] { "VID_10E9", "VID_20BD" };
            }
        }


        /// <summary>
        /// Currently only mercury and udxp have any variants.
        /// </summary>
        /// <param name="variant"></param>
        /// <returns></returns>
        static string[] GetVariantPids(BoardVariant variant)
        {
            // Each variant's PIDs also appear in its board type's list in GetPids; any other
            // variant yields an empty array, so IsVariant returns false for it.
            switch (variant)
            {
                case BoardVariant.galreria:
                    return new string[] { "PID_0020" };
                case BoardVariant.pcpmb:
                    return new string[] { "PID_0C01" };
                case BoardVariant.mercury4:
                    return new string[] { "PID_0703", "PID_0781" };
                
                default:
                    return new string[] { };
            }
        }

        /// <summary>
        /// The answer comes from the variant's PIDs and the device at position deviceNumber in a
        /// fresh USB enumeration; an out-of-range number gives false.
        /// </summary>
        public static bool IsVariant(int deviceNumber, BoardType type, BoardVariant variant)
        {
            List<Device> deviceList = FindQuaronixUsb2Devices();
            if (deviceNumber >= deviceList.Count)
                return false;

            foreach (string pid in GetVariantPids(variant))
            {
                if (deviceList[deviceNumber].MatchPid(pid))
                {
                    return true;
                }
            }
            return false;
        }

        public static BoardVariant GetUsb2Variant(int deviceNumber, BoardType type)
        {
            switch (type)
            {
                case BoardType.mercury:
                    // The only mercury variant recognised is mercury4; anything else is reported as
                    // none.
                    return IsVariant(deviceNumber, BoardType.mercury, BoardVariant.mercury4) ? BoardVariant.mercury4 : BoardVariant.none;
                case BoardType.udxp:
                    // galreria is tested before pcpmb, so the first one matched wins.
                    if (IsVariant(deviceNumber, BoardType.udxp, BoardVariant.galreria))
                        return BoardVariant.galreria;
                    if (IsVariant(deviceNumber, BoardType.udxp, BoardVariant.pcpmb))
                        return BoardVariant.pcpmb;                  
                    return BoardVariant.none;                  
            }
            // Board types without variants report none.
            return BoardVariant.none;
        }
    }

    /// <summary>
    /// Hub and port numbers parsed from a setup location string.
    /// </summary>
    public struct UsbLocation
    {
        public int Hub;
        public int Port;

        /// <summary>
        /// Returns null when the pattern is absent; location must not be null, since Regex.Match
        /// throws on null input.
        /// </summary>
        public static UsbLocation? ParseLocation(string location)
        {
            // The dot matches any character. For "Port_#0002.Hub_#0004" the groups give port 2 and
            // hub 4, and Convert.ToInt32 drops the leading zeros.
            Regex pat = new Regex(@"Port_#([0-9]+).Hub_#([0-9]+)");
            Match m = pat.Match(location);
            if (!m.Success)
                return null;

            return new UsbLocation { Hub = Convert.ToInt32(m.Groups[2].Value), Port = Convert.ToInt32(m.Groups[1].Value) };

        }
    }
}
