using System;

using NationalInstruments.UI;

namespace QUARONIX.UI
{
    /// <summary>
    /// Carries a region-of-interest change as integer bounds; nothing checks that LowerBound does
    /// not exceed UpperBound.
    /// </summary>
    public sealed class RoiUpdateEventArgs : EventArgs
    {
        public int CurrentLocation { get; private set; }
        public int LowerBound { get; private set; }
        public int UpperBound { get; private set; }    

        public RoiUpdateEventArgs(int currentLocation, int lowerBound, int upperBound)
        {
            CurrentLocation = currentLocation;
            LowerBound = lowerBound;
            UpperBound = upperBound;
        }

        /// <summary>
        /// The two-argument form leaves CurrentLocation at zero, so handlers cannot tell a real
        /// location of zero from an update that reported bounds only.
        /// </summary>
        public RoiUpdateEventArgs(int lowerBound, int upperBound)
        {
            LowerBound = lowerBound;
            UpperBound = upperBound;
        }
    }

    /// <summary>
    /// Event args for when the cursor location changes.
    /// </summary>
    public sealed class CursorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the value of the new cursor location.
        /// </summary>
        public double NewLocation { get; private set; }

        /// <summary>
        /// Identifies which cursor moved, so one handler can serve several cursors.
        /// </summary>
        public int CursorIndex { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CursorUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="cursorIndex">the index of the cursor with changes.</param>
        /// <param name="newLocation">the cursor's new location</param>        
        public CursorUpdatedEventArgs(int cursorIndex, double newLocation)
        {
            CursorIndex = cursorIndex;
            NewLocation = newLocation;
        }
    }
}
