/*
 * Picks an ROI around the largest bin. It first slides to the apex of the surrounding peak, then
 * looks on each side for the valley that ends the peak. Estimate counts, in 9-bin windows, how
 * many neighbours lie below or above a candidate bin, and uses half the apex height as a cut. Each
 * bound goes to the first bin below that cut whose drop from the apex exceeds 75% of the
 * apex-to-valley drop. A bound that cannot be placed stays at the start location.
 */
namespace QUARONIX.CurveFitting
{
    public class RoiAuto : IRoiType
    {
        public RoiBounds GetBounds(double[] bins)
        {
            int lower, upper;
            Estimate(AbsoluteMaximum(bins), bins, out lower, out upper);
            return new RoiBounds { Lower = lower, Upper = upper };
        }

        /// <summary>
        /// Index of the first strictly largest positive value; returns 0 when no value is above
        /// zero.
        /// </summary>
        private static int AbsoluteMaximum(double[] array)
        {
            int absMaxInd = 0;
            double absMax = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] > absMax)
                {
                    absMax = array[i];
                    absMaxInd = i;
                }
            }
            return absMaxInd;
        }

        public static void Estimate(int startLocation, double[] spectrumArray, out int lowerBound, out int upperBound)
        {
            lowerBound = startLocation;
            upperBound = startLocation;

            // Every early return leaves lowerBound equal to upperBound, which RoiBounds.ValidFor
            // rejects.
            if (spectrumArray == null || spectrumArray.Length == 0)
                return;

            if (startLocation < 0 || startLocation >= spectrumArray.Length)
                return;

            int maxBinsToSearch = 9;
            int binsGreaterThanPeakBinAfter = 6;
            int binsGreaterThanPeakBinBefore = 6;
            double minPeakDiff = 0.75;
            double maxFWHM = 0.5;

            int peakBin;         // peak bin of the effective peak.
            int localPeakBin;    // location of the local peak bin.
            double peakDiff;     // Channels' peak height difference.

            peakBin = startLocation;
            // Moves right until at least 6 of the next 9 bins are lower than the candidate. The
            // loop guard keeps peakBin + 9 inside the array.
            while ((peakBin + maxBinsToSearch) < (spectrumArray.Length - 1))
            {
                int binsAfter = 0;
                for (int i = (peakBin + 1); i <= (peakBin + maxBinsToSearch); i++)
                {
                    if (spectrumArray[i] < spectrumArray[peakBin])
                        binsAfter += 1;
                }

                if (binsAfter >= binsGreaterThanPeakBinAfter)
                    break;

                peakBin += 1;
            }

            // Then moves left until at least 6 of the previous 9 bins are lower, which leaves
            // peakBin on the local apex.
            while ((peakBin - maxBinsToSearch) > 0)
            {
                int binsBefore = 0;
                for (int i = (peakBin - maxBinsToSearch); i < peakBin; i++)
                {
                    if (spectrumArray[i] < spectrumArray[peakBin])
                        binsBefore += 1;
                }

                if (binsBefore >= binsGreaterThanPeakBinBefore)
                    break;

                peakBin -= 1;
            }

            if (peakBin == 0 || peakBin == (spectrumArray.Length - 1))
                return;

            localPeakBin = peakBin;

            // Scans right for a valley: a bin below half the apex with at least 5 of its next 9
            // bins higher. Bins at or above half the apex always score 0, so the scan continues
            // past them. If the guard ends the loop instead, peakBin stops nine bins short of the
            // last index.
            peakBin += 1;
            while ((peakBin + maxBinsToSearch) < (spectrumArray.Length - 1))
            {
                int binsAfter = 0;
                if (spectrumArray[peakBin] < (maxFWHM * spectrumArray[localPeakBin]))
                {
                    for (int i = (peakBin + 1); i <= (peakBin + maxBinsToSearch); i++)
                    {
                        if (spectrumArray[i] > spectrumArray[peakBin])
                            binsAfter += 1;
                    }
                }

                if (binsAfter >= (binsGreaterThanPeakBinAfter - 1))
                    break;

                peakBin += 1;
            }
            // Example: apex 100 and valley 10 give peakDiff 90, so upperBound becomes the first
            // bin after the apex that is below 50 and dropped by more than 67.5, i.e. the first
            // value under 32.5.
            peakDiff = spectrumArray[localPeakBin] - spectrumArray[peakBin];
            for (int i = localPeakBin + 1; i <= peakBin; i++)
            {
                if ((spectrumArray[i] < (maxFWHM * spectrumArray[localPeakBin])) &&
                    ((spectrumArray[localPeakBin] - spectrumArray[i]) > (minPeakDiff * peakDiff)))
                {
                    upperBound = i;
                    break;
                }
            }

            // Mirror of the right-hand search, stepping left from the bin before the apex.
            peakBin = localPeakBin - 1;
            while ((peakBin - maxBinsToSearch) > 0)
            {
                int binsBefore = 0;
                if (spectrumArray[peakBin] < (maxFWHM * spectrumArray[localPeakBin]))
                {
                    for (int i = (peakBin - maxBinsToSearch); i < peakBin; i++)
                    {
                        if (spectrumArray[i] > spectrumArray[peakBin])
                            binsBefore += 1;
                    }
                }

                if (binsBefore >= (binsGreaterThanPeakBinBefore - 1))
                    break;

                peakBin -= 1;
            }
            peakDiff = spectrumArray[localPeakBin] - spectrumArray[peakBin];
            for (int i = localPeakBin - 1; i >= peakBin; i--)
            {
                if ((spectrumArray[i] < (maxFWHM * spectrumArray[localPeakBin])) &&
                    ((spectrumArray[localPeakBin] - spectrumArray[i]) > (minPeakDiff * peakDiff)))
                {
                    lowerBound = i;
                    break;
                }
            }
        }
    }
}
