/*
 * Pairs a NationalInstruments.UI Axis, set only in the constructor, with a scale mode that callers
 * can change.
 */
using NationalInstruments.UI;

namespace QUARONIX.UI
{
    public sealed class QuaronixAxis
    {        
        public Axis Axis { get; private set; }

        public UISpectrum.QuaronixAxisScaleMode ScaleMode { get; set; }

        public QuaronixAxis(Axis thisAxis)
        {
            this.Axis = thisAxis;
        }        
    }
}
