/*
 * Returns the bounds fixed at construction whatever the spectrum is; nothing here checks them
 * against it.
 */
namespace QUARONIX.CurveFitting
{
    public class RoiExplicit : IRoiType
    {
        private RoiBounds _roi;
        public RoiExplicit(int lower, int upper)
        {
            _roi = new RoiBounds { Lower = lower, Upper = upper };
        }

        public RoiBounds GetBounds(double[] bins)
        {
            return _roi;
        }
    }
}
