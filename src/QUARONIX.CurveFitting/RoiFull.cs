/*
 * Covers every bin: Lower 0 and Upper at the last index.
 */
namespace QUARONIX.CurveFitting
{
    public class RoiFull : IRoiType
    {
        public RoiBounds GetBounds(double[] bins)
        {
            return new RoiBounds { Lower = 0, Upper = bins.Length - 1 };
        }
    }
}
