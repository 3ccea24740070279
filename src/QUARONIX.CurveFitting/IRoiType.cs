/*
 * Strategies that choose an inclusive bin range for fitting from a spectrum, returned as
 * RoiBounds.
 */
namespace QUARONIX.CurveFitting
{
    public interface IRoiType
    {
        RoiBounds GetBounds(double[] bins);
    }

    public struct RoiBounds
    {
        public int Lower;
        public int Upper;

        public bool ValidFor(double[] bins)
        {
            // True only when Lower is strictly below Upper and Upper is a valid index into bins.
            return Lower < Upper && Upper < bins.Length;
        }

        public override string ToString()
        {
            return string.Format("ROI {0}-{1}", Lower, Upper);
        }
    }
}
