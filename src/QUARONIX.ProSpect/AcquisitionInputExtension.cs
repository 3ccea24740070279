using System;
using QUARONIX.UI;
using QUARONIX.Components;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// Extends the QUARONIX.UI.AcquisitionInput functionality to provide additional logic for use in the application.
    /// </summary>
    public static class AcquisitionInputExtension
    {
        #region public methods
        /// <summary>
        /// Applies acquisition input value to its associated Handel tag. Throws if anything goes wrong.
        /// 
        /// This will restore the original value on exceptions.
        /// </summary>
        /// <returns>true if successful</returns>
        public static bool ApplyAcquisitionChanges(this AcquisitionInput c, HandelWrap handel)
        {
            // An empty tag means the control has no hardware counterpart; the new value is
            // accepted as is and Handel is never called. A null tag would throw here.
            if (c.AcquisitionTag.Length == 0) // Offline tags (such as detector and final filters) are updated here
            { 
                c.AcquisitionValue = c.NewValue;
                return true;
            }

            double orgValue = c.AcquisitionValue;
            try
            {
                // value is passed by ref because Handel may adjust it, for example by rounding or
                // clamping, and the control then shows what was actually applied.
                double value = c.NewValue;
                // Send to Handel; keep this function separate to avoid repeating this code in many places (DRY).
                handel.SetAcquisitionValue(c.AcquisitionTag, ref value);
                c.Found = true;
                c.AcquisitionValue = value;
                return true;
            }
            catch (HandelException)
            {
                // Only Handel failures restore the old value before rethrowing; any other
                // exception passes through without the restore.
                c.AcquisitionValue = orgValue; // Revert
                throw;
            }
        }

        /// <summary>
        /// Queries Handel to get the current acquisition value.
        /// </summary>
        /// <param name="handel"></param>
        public static void UpdateAcquisitionValue(this AcquisitionInput c, HandelWrap handel)
        {
            if (c.AcquisitionTag == null || c.AcquisitionTag.Length == 0) return;

            Boolean error = false;
            // On error the control keeps its previous value and is only marked not found.
            double value = handel.GetAcquisitionValue(c.AcquisitionTag, ref error);
            c.Found = !error;
            if (!error) c.AcquisitionValue = value;
        }

        #endregion
    }
}
