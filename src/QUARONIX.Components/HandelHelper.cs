using System;
using System.IO;


namespace QUARONIX.Components
{
    /// <summary>
    /// Helper class for Handel 
    /// </summary>
    public static class HandelHelper
    {
        /// <summary>
        /// Validates the configuration file.
        /// </summary>
        /// 
        /// @param    iniFile  is the string to the path of the specific configuration file
        public static void CheckIniFile(string iniFile)
        {
            if (string.IsNullOrEmpty(iniFile))
            {
                throw new HandelException("No configuration file specified " +
                                                  "in the registry. This is probably " +
                                                  "your first time running ProSpect.");
            }
            else if (!File.Exists(iniFile))
            {
                throw new HandelException("Specified confiuration file " +
                                                  "does not exist.");
            }
            else
            {
                string iniDir = Path.GetDirectoryName(iniFile);
                if (Path.IsPathRooted(iniDir)) // This is for network computers.
                {
                    // A rooted ini folder becomes the process working directory, which changes how
                    // every later relative path in the process is resolved.
                    System.Environment.CurrentDirectory = iniDir;
                }
                else
                {
                    // A relative path is made absolute against the current directory before the
                    // ini folder is read again, so iniDir is absolute on both branches before it
                    // is used to find the firmware.
                    iniFile = Path.Combine(System.Environment.CurrentDirectory, iniFile);
                    iniDir = Path.GetDirectoryName(iniFile);
                }
                IniFile iniFileHandler = new IniFile(iniFile);
                // A missing key gives an empty string, and the module type is then passed straight
                // to MapModuleTypeToBoardType with its result read through Value.
                string moduleType = iniFileHandler.GetIniString("module definitions", "module_type", String.Empty);
                string interfaceType = iniFileHandler.GetIniString("module definitions", "interface", String.Empty);

                // Validate the module_type:Interface.
                BoardType boardType = Board.MapModuleTypeToBoardType(moduleType).Value;
                if (interfaceType == "usb2")
                {
                    // Make sure the device at the specified device number is the board
                    // type specified in the configuration file, and that it can be opened.
                    string device_number = iniFileHandler.GetIniString("module definitions", "device_number", String.Empty);
                    // int.Parse throws FormatException when device_number is empty or not a
                    // number, so a missing key stops the check before the connection test.
                    if (!HandelDevices.IsUsb2Board(boardType, int.Parse(device_number)))
                    {
                        throw new HandelException(moduleType + " with specified interface, device number "
                                                          + interfaceType + ":" + device_number + " is not connected to the system.");
                    }
                    else
                    {
                        // Validate that the board variant matches the board type of
                        // the connected device.
                        if (moduleType == "mercury")
                        {
                            string numberOfChannels = iniFileHandler.GetIniString("module definitions", "number_of_channels", String.Empty);
                            // Any channel count above one is treated as the four-channel variant;
                            // for example, number_of_channels=4 gives "mercury-4" and 1 gives
                            // "mercury".
                            string boardTypeInIni = (int.Parse(numberOfChannels) > 1) ? moduleType + "-4" : moduleType;
                            string deviceBoardType = HandelDevices.IsVariant(int.Parse(device_number), BoardType.mercury, BoardVariant.mercury4) ?
                                moduleType + "-4" : moduleType;
                            // Both sides use the same "mercury" or "mercury-4" text, so only the
                            // variant is compared and the message can show both names.
                            if (boardTypeInIni != deviceBoardType)
                            {
                                throw new HandelException("Board type " + boardTypeInIni + " is specified, " +
                                    "but a " + deviceBoardType + " is connected to the system at " +
                                    interfaceType + ":" + device_number + ".");
                            }
                        }
                    }
                }

                // If this is a Saturn or Mercury board, verify that the fdd_tmp_path and firmware path are valid.
                if (new Board(boardType, BoardVariant.none).BoardNeedsFdd)
                {
                    // Validate the firmware and fdd_tmp_paths.
                    string firmware_filename = iniFileHandler.GetIniString("firmware definitions", "filename", String.Empty);
                    if (!Path.IsPathRooted(firmware_filename))
                    {
                        // A relative firmware name is resolved against the ini folder, not the
                        // working directory; for example, "fw.fdd" next to C:\cfg\a.ini becomes
                        // C:\cfg\fw.fdd.
                        firmware_filename = Path.Combine(iniDir, firmware_filename);
                    }
                    // An empty firmware name was already combined with iniDir above, so for an
                    // empty key the File.Exists test is what fails.
                    if (firmware_filename.Length == 0 || !File.Exists(firmware_filename))
                    {
                        throw new HandelException("Firmware path " + firmware_filename + " specified " +
                                                  "in the configuation file does not exist.");
                    }

                    string fddTmpPath = iniFileHandler.GetIniString("firmware definitions", "fdd_tmp_path", String.Empty);
                    // An empty or missing temp folder is replaced by a folder under the user's
                    // application data, and the new path is written back into the ini file.
                    if (fddTmpPath.Length == 0 || !System.IO.Directory.Exists(fddTmpPath))
                    {
                        string newPath = SysUtilities.UserAppDataPathWithoutVersion + "\\fddtemp\\";
                        if (!System.IO.Directory.Exists(fddTmpPath))
                        {
                            System.IO.Directory.CreateDirectory(newPath);
                        }
                        iniFileHandler.SetIniString("firmware definitions", "fdd_tmp_path", newPath);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the content of the configuration file in a Board struct free of COM structure (BSTR)
        /// </summary>
        /// <returns>The content of the configuration file in a Board struct free of COM structure (BSTR)</returns>
        /// 
        /// @param    iniFile  is the string to the path of the specific configuration file
        public static Board GetBoard(string iniFile)
        {
            IniFile iniFileHandler = new IniFile(iniFile);
            string moduleType = iniFileHandler.GetIniString("module definitions", "module_type", String.Empty);
            string interfaceType = iniFileHandler.GetIniString("module definitions", "interface", String.Empty);
            // This needs the same module_type mapping as CheckIniFile, so calling it on a file
            // that has not been validated can fail at the Value access.
            BoardType boardType = Board.MapModuleTypeToBoardType(moduleType).Value;
            BoardVariant boardVariant = BoardVariant.none;

            if (interfaceType == "usb2")
            {
                string device_number = iniFileHandler.GetIniString("module definitions", "device_number", String.Empty);
                // int.Parse throws when device_number is empty or not numeric; the variant is only
                // looked up for usb2 boards and is none for any other interface.
                int device_number_int = int.Parse(device_number.ToString());
                boardVariant = HandelDevices.GetUsb2Variant(device_number_int, boardType);
            }

            return new Board(boardType, boardVariant);
        }
    } //class HandelHelper
}
