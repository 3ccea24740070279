/*
 * Event data that carries one characterization result from the Handel wrapper to handlers of a
 * completion event. The data is set only at construction.
 */
using System;
using QUARONIX.Components;

namespace QUARONIX.ProSpect
{

    public class CharacterizationCompletedEventArgs : EventArgs
    {
        public HandelWrap.CharacterizationData CharacterizationData { get; private set; }

        public CharacterizationCompletedEventArgs(HandelWrap.CharacterizationData data)
        {
            CharacterizationData = data;
        }
    }

}
