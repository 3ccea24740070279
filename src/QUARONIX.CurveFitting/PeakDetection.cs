/*
 * Finds local maxima using a hysteresis threshold and compares two peak-position lists within a
 * tolerance. Detect alternates between seeking a maximum and seeking a minimum, committing each
 * one only after the data moves more than delta away from it. MatchPeaks merges two ascending
 * position lists and reports the entries that find no partner.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARONIX.CurveFitting
{
    public static class PeakDetection
    {
        /// <summary>
        /// Returns indices of maxima that are followed by a drop of more than delta; a final rise
        /// with no such drop after it is not reported. Example: {0,5,2,6,1} with delta 2 gives
        /// {1,3}.
        /// </summary>
        public static int[] Detect(double[] data, double delta)
        {
            if (data.Length < 1)
            {
                return new int[0];
            }

            bool lookForMax = true;
            List<int> allMax = new List<int>();
            List<int> allMin = new List<int>();
            double mx = data[0];
            double mn = data[0];
            int mxpos = 0;
            int mnpos = 0;
            for (int i = 1; i < data.Length; i++)
            {
                if (data[i] > mx)
                {
                    mxpos = i;
                    mx = data[i];
                }

                if (data[i] < mn)
                {
                    mnpos = i;
                    mn = data[i];
                }

                if (lookForMax)
                {
                    if (data[i] < mx - delta)
                    {
                        allMax.Add(mxpos);
                        lookForMax = false;
                        // Rewinding so the next pass starts at the recorded maximum lets the
                        // minimum search rescan the bins after it. Resetting mn is needed because
                        // the old value may come from before that maximum.
                        i = mxpos - 1;
                        mn = data[mxpos];
                        mnpos = mxpos;
                    }
                }
                else
                {
                    if (data[i] > mn + delta)
                    {
                        allMin.Add(mnpos);
                        lookForMax = true;
                        // Same rewind for the maximum search, restarting at the recorded minimum.
                        i = mnpos - 1;
                        mx = data[mnpos];
                        mxpos = mnpos;
                    }
                }
            }

            return allMax.ToArray();
        }

        /// <summary>
        /// Both arrays must be ascending for the two-pointer merge. Positions within gap of each
        /// other, inclusive, pair off and are dropped; otherwise the smaller position is unmatched.
        /// Example: {10,50} against {12,80} with gap 3 gives unmatched1 {50} and unmatched2 {80}.
        /// </summary>
        public static void MatchPeaks(int[] data1, int[] data2, double gap, out int[] unmatched1, out int[] unmatched2)
        {
            List<int> unmatched1List = new List<int>();
            List<int> unmatched2List = new List<int>();
            int i = 0; int j = 0;
            while (i < data1.Length && j < data2.Length)
            {
                if (data1[i] + gap >= data2[j] && data1[i] - gap <= data2[j])
                {
                    i++;
                    j++;
                }
                else
                {
                    if (data1[i] < data2[j])
                    {
                        unmatched1List.Add(data1[i]);
                        i++;
                    }
                    else
                    {
                        unmatched2List.Add(data2[j]);
                        j++;
                    }
                }
            }

            // Whatever remains after the other list runs out has no partner.
            while (i < data1.Length)
            {
                unmatched1List.Add(data1[i]);
                i++;
            }

            while (j < data2.Length)
            {
                unmatched2List.Add(data2[j]);
                j++;
            }

            unmatched1 = unmatched1List.ToArray();
            unmatched2 = unmatched2List.ToArray();
        }
    }
}
