/*
 * Checks the board model and the system configuration text it produces: which module type strings
 * map to a BoardType, which capability flags each board type reports, and what
 * ConfigurationFile.SaveSystem writes for PXI and inet modules. The configuration tests build a
 * ConfigurationFile in memory, add and set modules, save it through the Save helper and assert on
 * exact CRLF-separated fragments of the saved text.
 */
using System.IO;
using System.Net;
using QUARONIX.Components;
using QUARONIX.Components.HandelConfiguration;
using Xunit;

namespace QUARONIX.Tests
{
    public class BoardTests
    {
        /// <summary>
        /// Only exact lower-case member names map. A different case ("UDXP"), a name that is only
        /// the start of a longer member ("falcon" for falconxn) or the empty string gives null.
        /// </summary>
        [Theory]
        [InlineData("xmap", BoardType.xmap)]
        [InlineData("udxps", BoardType.udxps)]
        [InlineData("falconxn", BoardType.falconxn)]
        [InlineData("UDXP", null)]
        [InlineData("falcon", null)]
        [InlineData("", null)]
        public void ModuleTypeMapsOnlyExactMemberNames(string moduleType, BoardType? expected)
        {
            Assert.Equal(expected, Board.MapModuleTypeToBoardType(moduleType));
        }

        /// <summary>
        /// Each row gives the expected DSP, multi-DSP, higher-precision-statistics and FDD flags.
        /// Among these rows only stj supports multi-DSP parameters, and only falconxn lacks DSP
        /// parameters and needs higher-precision statistics.
        /// </summary>
        [Theory]
        [InlineData(BoardType.dxpx10p, true, false, false, true)]
        [InlineData(BoardType.mercury, true, false, false, true)]
        [InlineData(BoardType.stj, true, true, false, true)]
        [InlineData(BoardType.udxp, true, false, false, false)]
        [InlineData(BoardType.udxps, true, false, false, false)]
        [InlineData(BoardType.xmap, true, false, false, true)]
        [InlineData(BoardType.falconxn, false, false, true, false)]
        public void CapabilitiesFollowTheBoardType(BoardType type, bool dsp, bool multiDsp, bool precision, bool fdd)
        {
            var board = new Board(type, BoardVariant.none);
            Assert.Equal(dsp, board.SupportsDspParameters);
            Assert.Equal(multiDsp, board.SupportsMultiDspParameters);
            Assert.Equal(precision, board.NeedsHigherPrecisionStatistics);
            Assert.Equal(fdd, board.BoardNeedsFdd);
        }

        /// <summary>
        /// SaveSystem writes to a path, so the text goes through a temporary file. The finally
        /// deletes that file even when saving or reading throws.
        /// </summary>
        private static string Save(ConfigurationFile conf)
        {
            string path = Path.GetTempFileName();
            try
            {
                conf.SaveSystem(path);
                return File.ReadAllText(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ConfigurationNumbersChannelsAcrossModules()
        {
            var conf = new ConfigurationFile(Interface.pxi, BoardType.xmap, BoardVariant.none);
            conf.FirmwarePath = "xmap.fdd";
            conf.AddModule().Slot = 5;
            Module second = conf.AddModule();
            second.Bus = 2;
            second.Slot = 7;

            string text = Save(conf);
            // Two xmap modules of four channels each make one detector of 8 channels. The second
            // module's first channel takes the running number 4, after 0 to 3 of the first module,
            // as both its alias and its detector1:4 reference show.
            Assert.Contains("[detector definitions]\r\n\r\nSTART #0\r\nalias = detector1\r\nnumber_of_channels = 8\r\ntype = reset\r\n", text);
            Assert.Contains("channel7_polarity = +\r\n", text);
            Assert.Contains("[firmware definitions]\r\n\r\nSTART #0\r\nalias = firmware1\r\nfilename = xmap.fdd\r\nnum_keywords = 0\r\nEND #0\r\n", text);
            Assert.Contains("START #1\r\nalias = module2\r\nmodule_type = xmap\r\ninterface = pxi\r\npci_bus = 2\r\npci_slot = 7\r\n" +
                "number_of_channels = 4\r\nchannel0_alias = 4\r\nchannel0_detector = detector1:4\r\nfirmware_set_chan0 = firmware1\r\n" +
                "default_chan0 = defaults_module2_0\r\n", text);
            // The second module names defaults_module2_0 for its channel, yet no [default
            // definitions] section may appear in the saved text.
            Assert.DoesNotContain("[default definitions]", text);
        }

        [Fact]
        public void InetModuleWritesItsAddressPortAndTimeout()
        {
            var conf = new ConfigurationFile(Interface.inet, BoardType.falconxn, BoardVariant.none);
            Module module = conf.AddModule();
            module.InetAddress = IPAddress.Loopback;
            module.InetPort = 8756;
            module.InetTimeout = 1000;

            string text = Save(conf);
            // An inet module writes its address, port and timeout right after the interface line.
            // A falconxn module has a single channel.
            Assert.Contains("module_type = falconxn\r\ninterface = inet\r\ninet_address = 127.0.0.1\r\ninet_port = 8756\r\n" +
                "inet_timeout = 1000\r\nnumber_of_channels = 1\r\n", text);
            // Inet modules are addressed over the network, so no device_number line may appear.
            Assert.DoesNotContain("device_number", text);
        }
    }
}
