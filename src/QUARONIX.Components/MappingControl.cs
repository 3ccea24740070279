/*
 * Defines a three-member enum whose implicit int values run 0–2.
 */
using QUARONIX.Components.HandelConfiguration;

namespace QUARONIX.Components
{
    public enum MappingControl
    {
        /// <summary>
        /// Value 0, so default(MappingControl) is User.
        /// </summary>
        User,
        Gate,
        Sync
    }
} 
