using QUARONIX.Components.HandelConfiguration;
using QUARONIX.XerXes.Common;

namespace QUARONIX.Components
{
    /// <summary>
    /// Selects what advances data mapping: user command, gate or sync signal.
    /// </summary>
    public enum MappingControl
    {
        User,
        Gate,
        Sync
    }
} 
