/*
 * Checks the Gaussian peak fit and the background-subtracting fitter against synthetic spectra
 * built by Peak. Peak is a Gaussian on a flat background, sampled at integer bins. Each test fits
 * a window of bins and compares the fitted centre, width or height with the values that made the
 * curve, within tolerances. The last test checks that bad bounds throw FitterException.
 */
using System;
using QUARONIX.CurveFitting;
using Xunit;

namespace QUARONIX.Tests
{
    public class FitterTests
    {
        /// <summary>
        /// Returns length samples of background plus a Gaussian evaluated at each integer index i;
        /// with centre 200, sigma 8 and height 1000 that gives 1000 at i 200 and about 606.5 at i
        /// 192, one sigma away.
        /// </summary>
        private static double[] Peak(int length, double centre, double sigma, double height, double background)
        {
            var data = new double[length];
            for (int i = 0; i < length; i++)
                data[i] = background + height * Math.Exp(-(i - centre) * (i - centre) / (2 * sigma * sigma));
            return data;
        }

        [Fact]
        public void GaussianFitFindsCentreAndWidth()
        {
            var fit = Gaussian.Fit(Peak(400, 200.0, 8.0, 1000.0, 0.0), 150, 250);
            Assert.True(fit.HasValue);
            Assert.InRange(fit.Value.Mean, 199.5, 200.6); // bins are read at their centres
            // Precision 1 rounds both values to one decimal place, so a fitted width from 7.95 to
            // 8.05 passes.
            Assert.Equal(8.0, fit.Value.StdDev, 1);
        }

        [Fact]
        public void ComputeWithBackgroundFindsPeakAboveLinearBackground()
        {
            var spectrum = Peak(1024, 500.0, 10.0, 2000.0, 0.0);
            for (int i = 0; i < spectrum.Length; i++)
                spectrum[i] += 100.0 + 0.05 * i;
            var results = new Fitter().ComputeWithBackground(spectrum, 400, 600);
            Assert.InRange(results.SubtractedPeak.Position, 499.0, 501.5);
            Assert.InRange(results.SubtractedPeak.StdDev, 9.0, 11.0);
            Assert.InRange(results.Peak.Max, 2100.0, 2200.0);
        }

        [Fact]
        public void FitRejectsBoundsOutsideTheSpectrum()
        {
            // An upper bound of 100 is past the last index, 99, of a 100-bin array, and 60 to 50
            // is a reversed window; both must throw.
            Assert.Throws<FitterException>(() => Gaussian.Fit(new double[100], 50, 100));
            Assert.Throws<FitterException>(() => Gaussian.Fit(new double[100], 60, 50));
        }
    }
}
