/*
 * Tests IniFile reads, writes and deletions on temporary files, and HandelDevices board discovery.
 * Each INI test writes a fixture, makes its calls through one IniFile, compares the exact file
 * text and then deletes the file.
 */
using System.IO;
using System.Linq;
using QUARONIX.Components;
using Xunit;

namespace QUARONIX.Tests
{
    public class Win32Tests
    {
        [Fact]
        public void IniFileReadsCaseInsensitivelyGivesDefaultAndWritesKeysInTheFilesLineEndings()
        {
            string path = Path.GetTempFileName();
            // The fixture uses CRLF line endings, so the final comparison can show that inserted
            // lines use them too.
            File.WriteAllText(path, "[Module Definitions]\r\nmodule_type = mercury\r\n\r\n[other]\r\nx=1\r\n");
            var ini = new IniFile(path);
            // The section and key are cased differently from the file, and the value comes back
            // without the spaces around the equals sign.
            Assert.Equal("mercury", ini.GetIniString("module definitions", "MODULE_TYPE"));
            Assert.Equal("none", ini.GetIniString("module definitions", "interface", "none"));

            Assert.True(ini.SetIniString("module definitions", "interface", "usb2"));
            Assert.True(ini.SetIniString("new", "y", "2"));
            Assert.Equal("usb2", ini.GetIniString("module definitions", "interface"));
            Assert.Equal("2", ini.GetIniString("new", "y"));
            // The new key goes at the end of its section, before the blank line. The unknown
            // section is added at the end of the file.
            Assert.Equal("[Module Definitions]\r\nmodule_type = mercury\r\ninterface=usb2\r\n\r\n[other]\r\nx=1\r\n[new]\r\ny=2\r\n",
                File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void IniFileDeletesKeyWithNullValueAndSectionWithNullKey()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "[a]\nk=1\nj=2\n[b]\nm=3\n");
            var ini = new IniFile(path);
            Assert.True(ini.SetIniString("A", "K", null));
            Assert.True(ini.SetIniString("b", null, null));
            // A null value removes only that key's line. A null key removes section b with its
            // header and all of its keys.
            Assert.Equal("[a]\nj=2\n", File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void FindDevicesFindsTheUsb2BoardsOfTheTypeWithTheirVariants()
        {
            var mercuries = HandelDevices.FindDevices(BoardType.mercury);
            Assert.Equal(new[] { 1, 2 }, mercuries.Select(d => d.Number).ToArray());
            Assert.Equal(new[] { BoardVariant.none, BoardVariant.mercury4 }, mercuries.Select(d => d.Variant).ToArray());
            Assert.Equal(3, mercuries[1].UsbPort);
            // Port 3 makes a dxpx10p count as a USB2 board, and port 0 does not.
            Assert.True(HandelDevices.IsUsb2Board(BoardType.dxpx10p, 3));
            Assert.False(HandelDevices.IsUsb2Board(BoardType.dxpx10p, 0));
        }
    }
}
