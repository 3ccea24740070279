using System;

namespace QUARONIX.Components
{
    partial class HandelWrap
    {
        /// <summary>
        /// Class to contain the results of the detector characterization.
        /// </summary>
        public class CharacterizationData
        {
            /// <summary>
            /// Result of the trace analysis
            /// </summary>
            public bool Success;
            /// <summary>
            /// Contains an array of (double, double) tuples that contains the xy coordinates of the example trace analysis
            /// </summary>
            public Tuple<double, double>[] Example;
            /// <summary>
            /// Contains an array of (double, double) tuples that contains the xy coordinates of the trace model
            /// </summary>
            public Tuple<double, double>[] Model;
            /// <summary>
            /// Contains an array of (double, double) tuples that contains the xy coordinates of the refit trace model
            /// </summary>
            public Tuple<double, double>[] Final;
            /// <summary>
            /// The DC Offset calculated during the analyis
            /// </summary>
            public double DCOffset;
            /// <summary>
            /// The detection threshold calculated during the analysis
            /// </summary>
            public double DetectionThreshold;
            /// <summary>
            /// The rustime calculated during the analysis
            /// </summary>
            public double RisetimeOptimization;
        }
    }
}
