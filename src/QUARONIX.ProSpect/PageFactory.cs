/*
 * Chooses which configuration and graph page classes to build for the connected board. It keeps
 * the Handel wrapper and passes the same instance to every page it creates. The choice follows
 * board properties: whether the board is a uDXP, whether it is a FalconXN, and whether trace
 * triggering is supported.
 */
using QUARONIX.Components;
using QUARONIX.ProSpect.ConfigPages;
using QUARONIX.ProSpect.GraphPages;

namespace QUARONIX.ProSpect
{
    public class PageFactory : IPageFactory
    {
        private HandelWrap _handel;

        public PageFactory(HandelWrap handel)
        {
            _handel = handel;
        }

        #region IPageFactory Members

        public ConfigPage AcquisitionPage(FProspectOptions options)
        {
            return _handel.Board.IsUdxp ? 
                (ConfigPage)new PageUdxpAcquisition(_handel,options) :
                new PageAcquisition(_handel);
        }

        public PageDetectorBase DetectorPage(FProspectOptions options)
        {
            return _handel.Board.Type == BoardType.falconxn ?
                (PageDetectorBase)new PageFalconDetector(_handel) :
                new PageDetector(_handel);
        }

        public PageADC ADCPage()
        {
            // Boards that support trace triggering get the trigger-capable ADC page, which is
            // returned through its PageADC base type.
            if (HandelUdxp.SupportsTraceTrigger(_handel))
                return new PageAdcTrigger(_handel);
            else
                return new PageADC(_handel);
        }

        /// <summary>
        /// Returns null for any board other than a FalconXN, so callers must check for null before
        /// using the result.
        /// </summary>
        public PageFalconCharacterization CharacterizationPage()
        {
            if (_handel.Board.Type == BoardType.falconxn)
                return new PageFalconCharacterization(_handel);
            else
                return null;
        }

        #endregion
    }
}
