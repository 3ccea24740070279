namespace QUARONIX.Components
{
    /// <summary>
    /// The kind of data a graph page shows; its name serves as the page's file suffix and description.
    /// </summary>
    public enum QuaronixSpectrumType
    {
        MCA,
        Scope,
        Baseline,
        GainMatch,
        Mapping,
        BiasScan,
        PulseCharacterization
    }
}
