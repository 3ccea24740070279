/*
 * Keeps a private copy of one spectrum's channel values next to the WaveformPlot it belongs to,
 * and exposes its peak and length; ClearData empties both the plot and the stored copy.
 */
using NationalInstruments.UI;

namespace QUARONIX.UI
{
    public sealed class Spectrum
    {
        public Spectrum(WaveformPlot plotRef)
        {
            Plot = plotRef;
        }

        public WaveformPlot Plot { get; private set; }

        /// <summary>
        /// Null until a non-empty array is set, and null again after ClearData; Length and YMax
        /// report 0 in that state.
        /// </summary>
        private double[] _Data;
        public double[] Data
        {
            get { return _Data; }
        }

        public double YMax
        {
            get
            {
                if (_Data == null) return 0;
                double peak = _Data[0];
                for (int c = 1; c < _Data.Length; c++)
                {
                    if (peak < _Data[c]) peak = _Data[c];
                }
                return peak;
            }
        }

        public bool SetData(double[] data)
        {
            int numChannels = data.Length;
            // Empty input is rejected and leaves any earlier data in place.
            if (numChannels == 0) return false;

            _Data = new double[numChannels];
            data.CopyTo(_Data, 0);

            return true;
        }

        public bool SetData(uint[] data)
        {
            int numChannels = data.Length;
            if (numChannels == 0) return false;

            _Data = new double[numChannels];
            // Array.CopyTo widens each uint to a double while copying.
            data.CopyTo(_Data, 0);

            return true;
        }

        public void ClearData()
        {
            Plot.ClearData();
            _Data = null;
        }

        public int Length
        {
            get
            {
                if (_Data != null) return _Data.Length;
                else return 0;
            }
        }
    }
}
