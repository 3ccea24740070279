/*
 * Locates one peak inside an inclusive bin range of a spectrum and measures it, optionally after
 * removing a straight-line background. Fit copies the range, takes its maximum and widens to the
 * first bins below half of it on each side. It fits a Gaussian there, or a weighted average for
 * tiny windows, and measures the full width at half maximum on the whole spectrum.
 * ComputeWithBackground runs Fit, then ComputeBackground finds flat stretches of a smoothed first
 * derivative about five standard deviations out, joins them with a line, subtracts that inside the
 * range and runs Fit again. A missing half-max point, a failed Gaussian fit or an unfound
 * background edge throws FitterException.
 */
namespace QUARONIX.CurveFitting
{
    using System;
    using System.Linq;
    using MathNet.Numerics;
    using MathNet.Numerics.Interpolation;
    using MathNet.Numerics.LinearAlgebra;

    public class Fitter
    {
        /// <summary>
        /// One-column matrix of 33 weights (16 bins on each side of the centre, sixth-order
        /// polynomial). Dotted with a spectrum window, it gives the local slope per bin. It is
        /// built once, in the static constructor.
        /// </summary>
        private static readonly Matrix<double> FIRST_DERIV_COEFFS;

        /// <summary>
        /// Half-width of the averaging windows around background endpoints, giving 5-bin windows.
        /// It is also the margin kept from each array edge so those windows stay in bounds.
        /// </summary>
        private const int AVG_WIN_LEN = 2;
        private const int AVG_SUM_LEN = 2 * AVG_WIN_LEN + 1;
        /// <summary>
        /// A background edge is accepted where the mean smoothed slope over a 5-bin window is
        /// smaller than this in magnitude, in spectrum units per bin.
        /// </summary>
        private const double BACKGROUND_THRESHOLD = 0.01;
        private const uint FILTER_SAMPLES = 16;
        private const ushort MAX_FILTER_ORDER = 6;
        private const int FIRST_DERIVATIVE = 1;

        static Fitter()
        {
            FIRST_DERIV_COEFFS = SavitzkyGolayFilter.GenerateCoefficients(
                FILTER_SAMPLES, FILTER_SAMPLES, MAX_FILTER_ORDER, FIRST_DERIVATIVE);
        }

        /// <summary>
        /// Fits the inclusive range [low, high] without background removal.
        /// </summary>
        public static Peak Compute(double[] spectrum, uint low, uint high)
        {
            double max = 0;
            uint fitLow, fitHigh;
            double position;
            double sd;
            PeakStatistics stats;
            Fit(spectrum, low, high, out max, out fitLow, out fitHigh, out position, out sd, out stats);

            return new Peak(position, stats.Resolution, max, sd);
        }

        /// <summary>
        /// Instance method because ComputeBackground is non-static. The fit window and FWHM bins
        /// stored in ExtendedFitResults come from the first fit, not the refit.
        /// </summary>
        public FitResults ComputeWithBackground(double[] spectrum, uint low, uint high)
        {
            double max = 0;
            uint fitLow, fitHigh;
            double position;
            double sd;
            PeakStatistics stats;
            Fit(spectrum, low, high, out max, out fitLow, out fitHigh, out position, out sd, out stats);
            int searchStartLow, searchStartHigh;
            int backgroundStart, backgroundStop;
            double[] background;
            double[] subtracted;
            ComputeBackground(
                spectrum, low, high, position, sd,
                out background, out subtracted, out searchStartLow, out searchStartHigh, out backgroundStart,
                out backgroundStop);

            double max2, pos2, sd2;
            uint fitLow2, fitHigh2;
            PeakStatistics stats2;
            // Refits the same range on the subtracted data. That array is zero outside [low,
            // high], so when the half maximum is positive the refit's width walk finds a
            // below-half bin just past the range at the latest.
            Fit(subtracted, low, high, out max2, out fitLow2, out fitHigh2, out pos2, out sd2, out stats2);

            return new FitResults(
                spectrum, new Peak(position, stats.Resolution, max, sd), new Peak(pos2, stats2.Resolution, max2, sd2),
                new ExtendedFitResults(
                    fitLow, fitHigh, searchStartLow, searchStartHigh, backgroundStart, backgroundStop, 
                    stats.FwhmLowBin, stats.FwhmHighBin, background, subtracted));
        }

        /// <summary>
        /// halfMax is half the range maximum. When the maximum repeats, IndexOf picks the first bin
        /// holding it.
        /// </summary>
        private static void Fit(double[] spectrum, uint low, uint high, out double max, out uint fitLow, out uint fitHigh, out double position, out double sd, out PeakStatistics peakStats)
        {
            double[] roi = ExtractRoi(spectrum, low, high);
            max = Max(roi);

            double halfMax = max / 2;
            int peakIdx = Array.IndexOf(roi, max);

            // fitLow and fitHigh are range indices of the first bins below halfMax on each side,
            // and both bins are included in the fit window.
            FindFitEndpoints(roi, halfMax, peakIdx, out fitLow, out fitHigh);

            Description? gaussianParams = Gaussian.FitOrAverage(roi, fitLow, fitHigh);
            if (!gaussianParams.HasValue)
            {
                throw new FitterException("Unable to make a Gaussian fit over the ROI.");
            }

            // Gaussian returns a centre relative to the start of the extracted range, so adding
            // low turns it into a spectrum position.
            position = gaussianParams.Value.Mean + low;
            sd = gaussianParams.Value.StdDev;
            // The width is measured on the full spectrum using the range's half maximum, so the
            // crossings may lie outside [low, high].
            peakStats = CalculateResolution(spectrum, position, halfMax);
        }

        /// <summary>
        /// Searches outward from pos ± 5 sd for flat stretches of slope, then interpolates the
        /// background linearly between them. For example, pos 100.3 and sd 4 give search starts
        /// round(80.3) = 80 and round(120.3) = 120.
        /// </summary>
        private void ComputeBackground(double[] spectrum, uint low, uint high, double pos, double sd, out double[] backgroundArray, out double[] subtractedArray, out int lowSearchStart, out int highSearchStart, out int backgroundStart, out int backgroundStop)
        {
            // Smooth leaves the first and last 16 entries of deriv at zero. A 5-bin window lying
            // wholly in those edges therefore always counts as flat and ends the search there.
            var deriv = SavitzkyGolayFilter.Smooth(spectrum, FIRST_DERIV_COEFFS, FILTER_SAMPLES, FILTER_SAMPLES);

            const int NUM_SD = 5;
            lowSearchStart = (int)Math.Round(pos - (NUM_SD * sd));
            // The clamps keep lowSearchStart − 2 and highSearchStart + 2 inside the array for the
            // 5-bin averages.
            lowSearchStart = Math.Max(lowSearchStart, AVG_WIN_LEN);
            highSearchStart = (int)Math.Round(pos + (NUM_SD * sd));
            highSearchStart = Math.Min(highSearchStart, spectrum.Length - AVG_WIN_LEN - 1);

            // Reusable 5-bin scratch buffer. FindBackgroundEndpoints fills it with derivative
            // slices, and it is then refilled here with spectrum values.
            double[] sub = new double[AVG_SUM_LEN];
            FindBackgroundEndpoints(spectrum, deriv, lowSearchStart, highSearchStart, sub, out backgroundStart, out backgroundStop);

            // Each anchor's background level is the mean of the 5 spectrum bins centred on the
            // endpoint, which damps noise at the anchor points.
            Array.Copy(spectrum, backgroundStart - AVG_WIN_LEN, sub, 0, AVG_SUM_LEN);
            double avg1 = Avg(sub, sub.Length);
            Array.Copy(spectrum, backgroundStop - AVG_WIN_LEN, sub, 0, AVG_SUM_LEN);
            double avg2 = Avg(sub, sub.Length);
            // Straight line through the two anchors. Averages of 10 at bin 80 and 30 at bin 120
            // give 20 at bin 100.
            IInterpolation interp = LinearSpline.Interpolate(new double[] { backgroundStart, backgroundStop }, new[] { avg1, avg2 });

            backgroundArray = new double[spectrum.Length];
            for (int i = backgroundStart; i <= backgroundStop; i++)
            {
                backgroundArray[i] = interp.Interpolate(i);
            }

            // Only bins inside [low, high] are corrected; every other entry stays 0.
            subtractedArray = new double[spectrum.Length];
            for (int i = (int)low; i <= (int)high; i++)
            {
                subtractedArray[i] = spectrum[i] - backgroundArray[i];
            }
        }

        /// <summary>
        /// Walks outward from the fitted position to the first bin below halfMax on each side and
        /// interpolates the crossing linearly, treating bin i as centred at i + 0.5. On the low
        /// side, halfMax 50, region[i] 40 and region[i+1] 80 place the crossing 0.25 past i + 0.5,
        /// at i + 0.75. If no bin on a side falls below halfMax, that side stays −1.
        /// </summary>
        private static PeakStatistics CalculateResolution(double[] region, double pos, double halfMax)
        {
            double fwhmLow = -1;
            for (int i = (int)Math.Floor(pos); i >= 0; i--)
            {
                if (region[i] < halfMax)
                {
                    double diff = region[i + 1] - region[i];
                    // Equal neighbours give no slope to interpolate on, so the crossing is put at
                    // the centre of the below-half bin.
                    if (diff == 0)
                    {
                        fwhmLow = i + 0.5;
                    }
                    else
                    {
                        fwhmLow = ((halfMax - region[i]) / diff) + i + 0.5;
                    }

                    break;
                }
            }

            double fwhmHigh = -1;
            for (int i = (int)Math.Ceiling(pos); i < region.Length; i++)
            {
                if (region[i] < halfMax)
                {
                    double diff = region[i] - region[i - 1];
                    if (diff == 0)
                    {
                        fwhmHigh = i - 0.5;
                    }
                    else
                    {
                        // diff is negative here, so the fraction comes out positive. With
                        // region[i−1] 80, region[i] 40 and halfMax 50, the crossing is 0.75 past i
                        // − 0.5, at i + 0.25.
                        fwhmHigh = ((halfMax - region[i - 1]) / diff) + (i - 1) + 0.5;
                    }

                    break;
                }
            }

            return new PeakStatistics { Resolution = fwhmHigh - fwhmLow, FwhmLowBin = fwhmLow, FwhmHighBin = fwhmHigh };
        }

        /**
         * \brief Finds the beginning and end to the background over the region, given by `[lowSearchStart,
         * highSearchStart]`.
         * \param[in] spectrum The spectrum containing the region.
         * \param[in] deriv The smoothed spectrum derivative.
         * \param[in] lowSearchStart The first available index in whicn the lower-bound for the background can be
         * found.
         * \param[in] highSearchStart The last available index in which the upper-bound for the background can be
         * found.
         * \param[out] backgroundStart Starting index of the background region.
         * \param[out] backgroundStop Ending index of the background region.
         */
        private static void FindBackgroundEndpoints(double[] spectrum, double[] deriv, int lowSearchStart, int highSearchStart, double[] sub, out int backgroundStart, out int backgroundStop)
        {
            // sub must hold AVG_SUM_LEN entries and is overwritten with each 5-bin slice of deriv.
            // −1 marks an endpoint not yet found, and the downward walk stops at AVG_WIN_LEN so
            // the window never starts below index 0.
            backgroundStart = -1;
            for (int i = lowSearchStart; i >= AVG_WIN_LEN; i--)
            {
                Array.Copy(deriv, i - AVG_WIN_LEN, sub, 0, AVG_SUM_LEN);
                if (Math.Abs(Avg(sub, sub.Length)) < BACKGROUND_THRESHOLD)
                {
                    backgroundStart = i;
                    break;
                }
            }

            if (backgroundStart == -1)
            {
                throw new FitterException("Unable to find a starting index for the background region.");
            }

            backgroundStop = -1;
            // The bound i < Length − 2 keeps the end of the 5-bin window inside the array.
            for (int i = highSearchStart; i < spectrum.Length - AVG_WIN_LEN; i++)
            {
                Array.Copy(deriv, i - AVG_WIN_LEN, sub, 0, AVG_SUM_LEN);
                if (Math.Abs(Avg(sub, sub.Length)) < BACKGROUND_THRESHOLD)
                {
                    backgroundStop = i;
                    break;
                }
            }

            if (backgroundStop == -1)
            {
                throw new FitterException("Unable to find a stopping index for the background region.");
            }
        }

        private static void FindFitEndpoints(double[] roi, double halfMax, int peakIdx, out uint fitLow, out uint fitHigh)
        {
            // uint.MaxValue marks an endpoint not found, since every real result is a range index.
            fitLow = uint.MaxValue;
            for (int i = peakIdx; i >= 0; i--)
            {
                if (roi[i] < halfMax)
                {
                    fitLow = (uint)i;
                    break;
                }
            }

            if (fitLow == uint.MaxValue)
            {
                throw new FitterException("Unable to find lower half-max point.");
            }

            fitHigh = uint.MaxValue;
            for (int i = peakIdx; i < roi.Length; i++)
            {
                if (roi[i] < halfMax)
                {
                    fitHigh = (uint)i;
                    break;
                }
            }

            if (fitHigh == uint.MaxValue)
            {
                throw new FitterException("Unable to find upper half-max point.");
            }
        }

        /// <summary>
        /// Copies the inclusive range: low 10 and high 19 give 10 bins, with roi[0] equal to
        /// spectrum[low].
        /// </summary>
        private static double[] ExtractRoi(double[] spectrum, uint low, uint high)
        {
            double[] roi = new double[high - low + 1];
            Array.Copy(spectrum, (int)low, roi, 0, roi.Length);
            return roi;
        }

        /// <summary>
        /// Starts from the first element, so all-negative data yields its true maximum. An empty
        /// sequence yields 0.
        /// </summary>
        private static double Max(System.Collections.Generic.IEnumerable<double> col)
        {
            double max = 0;
            bool first = true;
            foreach (double element in col)
            {
                if (first)
                {
                    max = element;
                }
                
                first = false;
                if (element > max)
                {
                    max = element;
                }
            }

            return max;
        }

        /// <summary>
        /// Divides by len rather than by the number of items seen. Callers here pass the buffer
        /// length, so the two agree.
        /// </summary>
        private static double Avg(System.Collections.Generic.IEnumerable<double> col, int len)
        {
            double sum = 0;
            foreach (double element in col)
            {
                sum += element;
            }

            return sum / len;
        }
    }
}
