namespace QUARONIX.Components
{
    public enum MappingMode
    {
        None,
        Spectrum,
        Sca,
        List
    }
    public struct MappingStatistics
    {
        public double RealTime;
        public double LiveTime;
        public double Triggers;
        public double OutputEvents;
    }
    /// <summary>
    /// Offsets step by two per statistic, so slots 1, 3, 5 and 7 are left between them.
    /// </summary>
    public enum MappingStatisticsIndex
    {
        RealTime = 0,
        LiveTime = 2,
        Triggers = 4,
        OutputEvents = 6
    }
}
