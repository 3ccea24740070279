/*
 * Estimates the centre and width of a Gaussian peak from the log-ratio of each bin's two
 * neighbours. For a Gaussian, that ratio is a straight line in position that crosses zero at the
 * centre and has slope 2/σ². Fit performs a weighted straight-line fit of the ratio. FitOrAverage
 * falls back to a weighted mean and spread when the fit fails and the window spans at most four
 * bins. All positions are in bin-centre coordinates.
 */
using System;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;

namespace QUARONIX.CurveFitting
{
    public static class Gaussian
    {
        /// <summary>
        /// Throws when the bounds are not ordered or upperBound is outside the spectrum. Returns
        /// null when fewer than three bins are usable or when the fitted line does not describe a
        /// peak inside the bounds.
        /// </summary>
        public static Description? Fit(double[] spectrum, uint lowerBound, uint upperBound)
        {
            if (lowerBound >= upperBound)
            {
                throw new FitterException(string.Format("Lower bound ({0}) must be lower than upper bound ({1})", lowerBound, upperBound));
            }

            if (upperBound >= spectrum.Length)
            {
                throw new FitterException(string.Format("Upper bound ({0}) must be less than the length of the spectrum ({1})", upperBound, spectrum.Length));
            }
            
            const int FIT_MIN = 10;
            const int MIN_DATA_BINS = 3;
            int cnt = 0;

            double t;
            double fti;
            double ti = 0;
            double tti = 0;
            double tsqi2 = 0;
            double tfti = 0;
            double ttfti = 0;

            for (uint channel = lowerBound; channel <= upperBound && channel < spectrum.Length - 1; channel++)
            {
                // Both neighbours need at least FIT_MIN so that the ratio and its weight are
                // finite. Channel 0 and the last channel lack a neighbour pair and are skipped.
                if (channel != 0 && spectrum[channel - 1] >= FIT_MIN && spectrum[channel + 1] >= FIT_MIN)
                {
                    cnt++;

                    t = channel + 0.5;

                    // The weight sqi2 is 1/(1/y₊ + 1/y₋), the inverse variance of the log-ratio
                    // under counting statistics. Neighbours 100 and 25 give fti = ln 4 ≈ 1.386
                    // with weight 20.
                    fti = Math.Log(spectrum[channel - 1] / spectrum[channel + 1]);

                    double sqi2 = 1.0 / ((1.0 / spectrum[channel + 1]) + (1.0 / spectrum[channel - 1]));
                    // ttfti accumulates weight·t² and ti accumulates weight·t·fti, alongside the
                    // plain weighted sums of weight, t and fti.
                    tsqi2 += sqi2;
                    tti += sqi2 * t;
                    tfti += sqi2 * fti;
                    ttfti += sqi2 * t * t;
                    ti += sqi2 * t * fti;
                }
            }

            if (cnt < MIN_DATA_BINS)
            {
                return null;
            }

            // a is the determinant of the weighted normal equations; if it is zero, no line is
            // defined.
            double a = (tsqi2 * ttfti) - (tti * tti);
            if (a == 0)
            {
                return null;
            }
            
            // The fitted slope is d2/a and the line crosses zero at d1/d2, which is the centre. A
            // non-positive slope does not describe a peak.
            double d1 = (tti * ti) - (tfti * ttfti);
            double d2 = (tsqi2 * ti) - (tti * tfti);
            if (d2 <= 0)
            {
                return null;
            }
            
            double cent = d1 / d2;
            // cent is compared in bin-centre coordinates against plain indices, so a centre up to
            // 0.5 past a bin still counts as inside it.
            if (cent < lowerBound || cent > upperBound)
            {
                return null;
            }
            
            // Since slope = 2/σ², σ = sqrt(2/slope) = sqrt(2a/d2).
            double sd = Math.Sqrt(2 * a / d2);
            return new Description(cent, sd);
        }

        /// <summary>
        /// Throws whenever Fit throws. Because Fit rejects lowerBound ≥ upperBound, the unsigned
        /// subtraction below cannot wrap.
        /// </summary>
        public static Description? FitOrAverage(double[] spectrum, uint lowerBound, uint upperBound)
        {
            Description? desc = Fit(spectrum, lowerBound, upperBound);
            if (desc.HasValue)
            {
                return desc;
            }
            
            const int MIN_DATA_BINS = 3;
            if (upperBound - lowerBound > MIN_DATA_BINS)
            {
                return null;
            }
            
            // Covers upperBound − lowerBound + 1 bins; for example, bounds 5 and 7 cover bins 5 to
            // 7.
            return WeightedAvgIndex(spectrum, lowerBound, upperBound - lowerBound + 1);
        }

        /// <summary>
        /// Density at x of a normal distribution with the given mean and standard deviation;
        /// MathNet takes x as its last argument.
        /// </summary>
        public static double NormalDistribution(double x, double mean, double stddev)
        {
            return Normal.PDF(mean, stddev, x);
        }

        /// <summary>
        /// Centroid and spread both use bin centres at i + 0.5. If
        /// all weights are zero, sum is 0 and the results are NaN.
        /// </summary>
        public static Description WeightedAvgIndex(double[] data, uint index, long len)
        {
            // Worked example: data {0,10,10,0}, index 0, len 4 gives sum 20, centroid (10·1.5 +
            // 10·2.5)/20 = 2, variance (10·0.25 + 10·0.25)/20 = 0.25 and sd 0.5. Both loops also
            // stop at data.Length.
            double sum = 0;
            double xw = 0;
            for (uint i = index; i < (long)index + len && i < data.Length; i++)
            {
                sum += data[i];
                xw += data[i] * (i + 0.5);
            }

            double cent = xw / sum;
            double sw = 0;
            for (uint i = index; i < (long)index + len && i < data.Length; i++)
            {
                double diff = i + 0.5 - cent;
                sw += data[i] * diff * diff;
            }
            double sd = Math.Sqrt(sw / sum);

            return new Description(cent, sd);
        }
    }
}
