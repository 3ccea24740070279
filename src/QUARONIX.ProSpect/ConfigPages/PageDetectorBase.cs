using System.Windows.Forms;
using QUARONIX.Components;

namespace QUARONIX.ProSpect.ConfigPages
{
    /// <summary>
    /// Base for detector configuration pages; derived pages call OnCharacterizeRequested to ask the
    /// host to characterize a detector.
    /// </summary>
    public class PageDetectorBase : ConfigPage
    {
        #region Constructor
        public PageDetectorBase(HandelWrap handel)
            : base(handel)
        { }
        #endregion

        #region Public
        /// <summary>
        /// Triggered when a detector needs to be characterized.
        /// </summary>
        public event System.EventHandler CharacterizeRequested;

        /// <summary>
        /// Raises CharacterizeRequested event.
        /// </summary>
        protected void OnCharacterizeRequested()
        {
            // With no subscribers the request is silently dropped.
            if (CharacterizeRequested != null)
                CharacterizeRequested(this, new System.EventArgs());
        }
        #endregion
    }
}
