/*
 * Checks a Handel .ini configuration against the attached hardware and builds a Board from it.
 * ReadIniFile first checks that the file exists and fixes the working directory, which can change
 * the process's current directory. GetBoard then maps module_type to a board type and, for usb2,
 * queries the device variant. ReadIniFile next confirms that a usb2 device is connected, or that
 * an inet device answers within the configured timeout. For boards that need a firmware definition
 * it also checks the firmware file and makes sure fdd_tmp_path names an existing directory,
 * writing a default back into the .ini when it does not.
 */
namespace QUARONIX.Components
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>The Ini File Helper class.</summary>
    public static class IniFileHelper
    {
        /// <summary>
        /// Section names in the .ini file; every key lookup below uses one of them.
        /// </summary>
        private const string MD = "module definitions";
        private const string FD = "firmware definitions";

        /// <summary>
        /// <para>Forwards to ReadIniFile initializing the board information from a Handel .ini file.</para>
        /// </summary>
        /// <param name="iniFile">
        /// <para>specifies the name of the configuration file</para>
        /// </param>
        /// <returns>
        /// <para>Board class representing the config file contents</para>
        /// </returns>
        public static Board ReadIniFile(string iniFile)
        {
            // This check runs before the current directory is touched, so a missing file leaves
            // process state unchanged.
            if (!File.Exists(iniFile))
            {
                throw new IniFileException("Specified configuration file does not exist.");
            }

            string directoryName = Path.GetDirectoryName(iniFile);

            // A rooted directory becomes the process-wide current directory. A bare or relative
            // name (GetDirectoryName of "a.ini" is empty) is instead made absolute against the
            // current directory, so directoryName can later resolve a relative firmware path.
            if (Path.IsPathRooted(directoryName))
            {
                Environment.CurrentDirectory = directoryName;
            }
            else
            {
                iniFile = Path.Combine(Environment.CurrentDirectory, iniFile);
                directoryName = Path.GetDirectoryName(iniFile);
            }

            var iniFileWrapper = new IniFile(iniFile);

            var moduleType = iniFileWrapper.GetIniString(MD, "module_type");
            var inputType = iniFileWrapper.GetIniString(MD, "interface");
            // GetBoard reads the same keys again and throws on an unknown module_type, so
            // board.Type below is always a mapped value.
            var board = GetBoard(iniFileWrapper);

            if (inputType == "usb2")
            {
                var idString = iniFileWrapper.GetIniString(MD, "device_number");
                // A device_number that is not an integer makes int.Parse throw FormatException,
                // not IniFileException.
                var id = int.Parse(idString);
                if (!HandelDevices.IsUsb2Board(board.Type, id))
                {
                    throw new IniFileException(moduleType + " with specified interface, device number " + inputType + ":" + idString + " is not connected to the system.", moduleType);
                }

                if (moduleType == "mercury")
                {
                    // The expected variant comes from the .ini and the actual one from the device.
                    // For example, number_of_channels 4 expects "mercury-4"; if the device at that
                    // number is not a mercury4 variant the actual string is "mercury", and the
                    // mismatch throws.
                    var expVariantString = int.Parse(iniFileWrapper.GetIniString(MD, "number_of_channels")) > 1 ? moduleType + "-4" : moduleType;
                    var actualVariantString = HandelDevices.IsVariant(id, BoardType.mercury, BoardVariant.mercury4) ? moduleType + "-4" : moduleType;
                    if (expVariantString != actualVariantString)
                    {
                        throw new IniFileException("Board type " + expVariantString + " is specified, but a " + actualVariantString + " is connected to the system at " + inputType + ":" + idString + ".", moduleType);
                    }
                }
            }

            if (inputType == "inet")
            {
                // A malformed inet_address or inet_timeout throws FormatException from Parse
                // before any connection test.
                var ip = IPAddress.Parse(iniFileWrapper.GetIniString(MD, "inet_address"));
                var timeout = int.Parse(iniFileWrapper.GetIniString(MD, "inet_timeout"));
                if (!HandelDevices.IsInetDeviceConnected(board.Type, ip, timeout))
                {
                    throw new IniFileException(string.Format("{0} is not reachable at {1}.", moduleType, ip));
                }
            }

            // Boards without a firmware definition skip every firmware and temp-path check.
            if (!board.BoardNeedsFdd)
            {
                return board;
            }

            var firmDir = iniFileWrapper.GetIniString(FD, "filename");
            // A relative firmware filename is resolved against the .ini file's directory, not the
            // current directory.
            if (!Path.IsPathRooted(firmDir))
            {
                firmDir = Path.Combine(directoryName, firmDir);
            }

            if (firmDir.Length == 0 || !File.Exists(firmDir))
            {
                throw new IniFileException("Firmware path " + firmDir + " specified in the configuation file does not exist.", moduleType);
            }

            var fddTmp = iniFileWrapper.GetIniString(FD, "fdd_tmp_path");
            // When fdd_tmp_path is empty or names a missing directory, a folder under the user's
            // app-data path replaces it and is written back into the .ini through SetIniString.
            if (fddTmp.Length == 0 || !Directory.Exists(fddTmp))
            {
                var fddTempPath = SysUtilities.UserAppDataPathWithoutVersion + "\\fddtemp\\";
                if (!Directory.Exists(fddTmp))
                {
                    Directory.CreateDirectory(fddTempPath);
                }

                iniFileWrapper.SetIniString(FD, "fdd_tmp_path", fddTempPath);
            }

            return board;
        }

        /// <summary>
        /// <para>Creates a instance of the Board class from the file contents.</para>
        /// </summary>
        /// <param name="iniFile">
        /// <para>Contains the loaded Handel .ini file config</para>
        /// </param>
        /// <returns>An instance of Board</returns>
        private static Board GetBoard(IniFile iniFile)
        {
            var moduleType = iniFile.GetIniString(MD, "module_type");
            var inputType = iniFile.GetIniString(MD, "interface");
            // A null result means module_type has no matching board type.
            var mappedType = Board.MapModuleTypeToBoardType(moduleType);

            if (!mappedType.HasValue)
            {
                throw new IniFileException(string.Format("Found unexpected board type: '{0}'", moduleType));
            }

            var variant = BoardVariant.none;

            // The variant is only queried for usb2 boards; other interfaces keep
            // BoardVariant.none.
            if (inputType == "usb2")
            {
                // The device_number key is parsed as an integer and passed with the mapped type to
                // read the connected device's variant.
                variant = HandelDevices.GetUsb2Variant(int.Parse(iniFile.GetIniString(MD, "device_number").ToString()), mappedType.Value);
            }

            var brd = new Board(mappedType.Value, variant);
            return brd;
        }
    }
}
