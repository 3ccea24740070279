/*
 * Round-trips spectra through files: SpectrumFile's static save and open, and UISpectrum's save
 * and open on the same format. Each test instance gets its own temporary file, which Dispose
 * deletes after the test.
 */
using System;
using System.IO;
using System.Text;
using QUARONIX.UI;
using Xunit;

namespace QUARONIX.Tests
{
    public class SpectrumTests : IDisposable
    {
        private readonly string _file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void SpectrumFileReadsBackDataAndBinSizeOfItsHeader()
        {
            var header = new StringBuilder("File Version = 2\r\n" + SpectrumFile.AxisIncLabel + " = 0.5\r\n");
            // The header carries the bin size under AxisIncLabel, and the three channel values are
            // written after it.
            SpectrumFile.SaveSpectrumFile(_file, header, new double[] { 3, 0, 7.25 });

            double xAxisInc;
            Assert.Equal(new double[] { 3, 0, 7.25 }, SpectrumFile.OpenSpectrumFile(_file, out xAxisInc));
            Assert.Equal(0.5, xAxisInc);

            // A file of bare channel values, with no header, is read whole from its first line.
            File.WriteAllText(_file, "4\r\n0\r\n9\r\n");
            Assert.Equal(new double[] { 4, 0, 9 }, SpectrumFile.OpenSpectrumFile(_file, out xAxisInc));
            // A file with no header gives no bin size, so the value falls back to 1.
            Assert.Equal(1.0, xAxisInc);
        }

        [Fact]
        public void UISpectrumOpensWhatItSaved()
        {
            using (var saved = new UISpectrum())
            using (var opened = new UISpectrum())
            {
                saved.XAxisInc = 0.01;
                saved.SetSpectrum(new uint[] { 1, 5, 40, 5, 1 });
                saved.SaveSpectrum(_file, new StringBuilder(SpectrumFile.AxisIncLabel + " = " + saved.XAxisInc + "\r\n"));

                bool cleared = false;
                // Preloaded data makes the clear observable: opening the file must raise
                // DataCleared and replace the two values with the five saved ones.
                opened.SetSpectrum(new double[] { 9, 9 });
                opened.DataCleared += (sender, e) => cleared = true;
                opened.OpenSpectrum(_file);

                Assert.True(cleared);
                Assert.Equal(new double[] { 1, 5, 40, 5, 1 }, opened.MainSpectrum.Data);
                // The bin size of 0.01 comes back from the header written by SaveSpectrum, not
                // from the data.
                Assert.Equal(0.01, opened.XAxisInc);
            }
        }
    }
}
