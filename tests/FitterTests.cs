using System;
using QUARONIX.CurveFitting;
using Xunit;

namespace QUARONIX.Tests
{
    public class FitterTests
    {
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
            Assert.Equal(8.0, fit.Value.StdDev, 1);
        }
    }
}
