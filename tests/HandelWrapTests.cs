/*
 * Drives the HandelWrap instance through board start-up, a preset run, a trace run and a board
 * error, all on the xmap sample configuration. xUnit builds a new test object for each test. Its
 * constructor initialises the wrapper, and Dispose stops it and restores the working directory
 * saved at construction. As a result, each test begins on a freshly started board.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using QUARONIX.Components;
using Xunit;

namespace QUARONIX.Tests
{
    /// <summary>HandelWrap driving the board stand-in with the xmap sample configuration.</summary>
    public class HandelWrapTests : IDisposable
    {
        private readonly string _currentDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// GetHandel hands out one shared instance, so each test starts it in the constructor and
        /// stops it in Dispose rather than owning its own.
        /// </summary>
        private readonly HandelWrap _handel = HandelWrap.GetHandel();

        public HandelWrapTests()
        {
            // Climbs four directories from the test assembly's folder to reach the handel samples
            // folder; InitializeHandel then gets the full path of xmap.ini and a fresh temporary
            // file.
            string samples = Path.Combine(Path.GetDirectoryName(typeof(HandelWrapTests).Assembly.Location),
                "..", "..", "..", "..", "stubs", "handel", "samples");
            _handel.InitializeHandel(Path.GetFullPath(Path.Combine(samples, "xmap.ini")), Path.GetTempFileName());
        }

        public void Dispose()
        {
            _handel.StopHandel();
            Environment.CurrentDirectory = _currentDirectory;
        }

        [Fact]
        public void SampleConfigurationStartsTheBoardWithItsChannels()
        {
            Assert.True(_handel.Ready);
            Assert.Equal(BoardType.xmap, _handel.Board.Type);
            Assert.Equal(4, _handel.Channels.Count);
        }

        [Fact]
        public void PresetRunEndsWithCountsMatchingTheStatistics()
        {
            double preset = 0.3;
            // The preset value is passed by ref; 0.3 with the RealTime type sets a run that ends
            // after 0.3 of real time.
            _handel.SetRunPresetVal((int)PresetType.RealTime, ref preset);
            _handel.StartRun();
            // Polls every 100 ms for at most 50 tries, about five seconds, and leaves early once
            // the run reports stopped; StopRun is called either way.
            for (int i = 0; i < 50 && !_handel.CheckRunStopped(); i++) Thread.Sleep(100);
            _handel.StopRun();

            // Empty arrays go in by ref and come back filled, with the statistics indexed by
            // HandelStatistics values.
            var mca = new uint[0];
            var stats = new double[0];
            _handel.GetMCAData(ref mca);
            _handel.GetStatistics(ref stats);
            Assert.Equal(0.3, stats[(int)HandelStatistics.Realtime], 6);
            Assert.True(stats[(int)HandelStatistics.Events] > 0);
            // Each counted event lands in one bin, so the spectrum's sum must equal the Events
            // statistic exactly.
            Assert.Equal(stats[(int)HandelStatistics.Events], mca.Sum(c => (double)c));
        }

        [Fact]
        public void TraceRunReturnsTheTraceAtTheBoardsInterval()
        {
            double wait = 0.515;
            _handel.DoTraceWaitRun("ADC_Trace", ref wait);
            // The requested wait of 0.515 comes back by ref as 0.52, the interval the board uses.
            Assert.Equal(0.52, wait, 6);
            Assert.NotEmpty(_handel.GetTraceData());
        }

        [Fact]
        public void BoardErrorSurfacesWithItsCode()
        {
            int pixel;
            // Reading current_pixel with the board idle must throw a HandelException carrying
            // QUARONIX_NOT_ACTIVE.
            var ex = Assert.Throws<HandelException>(() => _handel.GetRunData(0, "current_pixel", out pixel));
            Assert.Equal(HandelError.QUARONIX_NOT_ACTIVE, ex.ErrorCode);
        }
    }
}
