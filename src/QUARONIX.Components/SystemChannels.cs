/*
 * Supplies default channel behaviour over a HandelWrap. Init and Refresh do nothing,
 * OverrideStatus returns null, and SetSkipped forwards to the wrapper's channel list; all are
 * virtual for subclasses to override.
 */
namespace QUARONIX.Components
{
    public class SystemChannels
    {
        public SystemChannels(HandelWrap handel)
        {
            Handel = handel;
        }

        protected HandelWrap Handel { get; private set; }

        public virtual void Init()
        {
        }

        public virtual void Refresh(int channel)
        {
        }

        public virtual void SetSkipped(int channel, bool isSkipped)
        {
            Handel.Channels.MarkSkipped(channel, isSkipped);
        }

        public virtual string OverrideStatus(int channel)
        { 
            return null;
        }
    }
}
