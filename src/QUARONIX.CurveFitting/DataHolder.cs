/*
 * Immutable result types for peak fitting. Description holds a centre and a spread from Gaussian.
 * Peak summarises one fitted peak. FitResults pairs the peak fitted on the raw spectrum with the
 * peak refitted after background subtraction. ExtendedFitResults keeps the indices and arrays that
 * Fitter.ComputeWithBackground produces on the way. PeakStatistics carries the half-maximum width
 * measurement inside the library. Every public property has a private setter, so values are fixed
 * once constructed.
 */
namespace QUARONIX.CurveFitting
{
    /// <summary>
    /// Mean is in bin-centre coordinates (index plus 0.5), because Gaussian.Fit and
    /// WeightedAvgIndex both measure positions that way.
    /// </summary>
    public struct Description
    {
        public Description(double mean, double stddev) : this()
        {
            Mean = mean;
            StdDev = stddev;
        }

        public double Mean { get; private set; }
        public double StdDev { get; private set; }
    }

    public class FitResults
    {
        public FitResults(
            double[] spectrum, Peak peak, Peak subtractedPeak, ExtendedFitResults extended)
        {
            Spectrum = spectrum;
            Peak = peak;
            SubtractedPeak = subtractedPeak;
            Extended = extended;
        }

        public double[] Spectrum { get; private set; }

        public Peak Peak { get; private set; }

        public Peak SubtractedPeak { get; private set; }

        public ExtendedFitResults Extended { get; private set; }

        public override string ToString()
        {
            return string.Format("Peak: {0}, Subtracted: {1}", Peak, SubtractedPeak);
        }
    }

    /// <summary>
    /// Fitter fills Position as an absolute spectrum coordinate and Max as the maximum inside the
    /// fitted range. Resolution is the full width at half maximum in bins, taken from
    /// PeakStatistics.
    /// </summary>
    public struct Peak
    {
        public Peak(double position, double resolution, double max, double stddev) : this()
        {
            Position = position;
            Resolution = resolution;
            Max = max;
            StdDev = stddev;
        }

        public double Position { get; private set; }
        public double Resolution { get; private set; }
        public double Max { get; private set; }
        public double StdDev { get; private set; }

        public override string ToString()
        {
            return string.Format("{0:F3}@{1:F3}", Resolution, Position);
        }
    }

    /// <summary>
    /// FitLow and FitHigh are indices into the extracted range, relative to the low bound given to
    /// the fitter. The search starts, background endpoints and FWHM bins are indices into the whole
    /// spectrum.
    /// </summary>
    public class ExtendedFitResults
    {
        public ExtendedFitResults(double fitLow, double fitHigh, int searchStartLow, int searchStartHigh, int backgroundStart, int backgroundStop, double fwhmLowBin, double fwhmHighBin, double[] background, double[] subtracted)
        {
            FitLow = fitLow;
            FitHigh = fitHigh;
            SearchStartLow = searchStartLow;
            SearchStartHigh = searchStartHigh;
            BackgroundStart = backgroundStart;
            BackgroundStop = backgroundStop;
            Background = background;
            Subtracted = subtracted;
            FwhmLowBin = fwhmLowBin;
            FwhmHighBin = fwhmHighBin;
        }

        public double FitLow { get; private set; }

        public double FitHigh { get; private set; }

        public int SearchStartLow { get; private set; }

        public int SearchStartHigh { get; private set; }

        public int BackgroundStart { get; private set; }

        public int BackgroundStop { get; private set; }

        public double FwhmLowBin { get; private set; }

        public double FwhmHighBin { get; private set; }

        /// <summary>
        /// Zero outside BackgroundStart..BackgroundStop, where ComputeBackground interpolates
        /// nothing.
        /// </summary>
        public double[] Background { get; private set; }

        /// <summary>
        /// Zero outside the fitted low..high range, because subtraction is only applied there.
        /// </summary>
        public double[] Subtracted { get; private set; }
    }

    /// <summary>
    /// Resolution equals FwhmHighBin minus FwhmLowBin, both interpolated crossing positions on the
    /// full spectrum.
    /// </summary>
    internal struct PeakStatistics
    {
        public double Resolution;
        public double FwhmLowBin;
        public double FwhmHighBin;
    }
}
