/*
 * Tests whether a Device's hardware ID contains any of several given substrings, comparing without
 * regard to case.
 */
using System;
using QUARONIX;

namespace QUARONIX.Components
{
    /// <summary>
    /// Extensions to the Device class.
    /// </summary>
    public static class DeviceInfoExtension
    {
        public static bool MatchVids(this Device di, String[] vids)
        {
            foreach (String v in vids)
            {
                if (di.HardwareId.ToUpper().Contains( v.ToUpper() ))
                    return true;
            }

            // Also reached with an empty vids array, which therefore yields false.
            return false;
        }

    }
}
