namespace QUARONIX.Components
{
    partial class HandelWrap
    {
        /// <summary>
        /// A utility structure to contain digital filter-related calculations
        /// </summary>
        public struct FilterParams
        {
            /// <summary>
            /// Is the peak mode filter enabled?
            /// </summary>
            public bool EnablePeakMode;
            /// <summary>
            /// Is the baseline capture filter enabled?
            /// </summary>
            public bool EnableBaselineFilter;
            /// <summary>
            /// The decimation factor
            /// </summary>
            public int Decimation;
            /// <summary>
            /// The FPGA clock tick
            /// </summary>
            public double ClockTick;
            /// <summary>
            /// The peaking time offset
            /// </summary>
            public double PeakSamOffset;
            /// <summary>
            /// The peaking offset
            /// </summary>
            public double PeakIntOffset;
            /// <summary>
            /// The baseline peaking time
            /// </summary>
            public double BaselinePeaking;
            /// <summary>
            /// The baseline gap time
            /// </summary>
            public double BaselineGap;
        }
    }
}
