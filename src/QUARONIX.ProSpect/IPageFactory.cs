using QUARONIX.ProSpect.ConfigPages;
using QUARONIX.ProSpect.GraphPages;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// Creates the pages whose kind depends on the connected board.
    /// </summary>
    public interface IPageFactory
    {
        ConfigPage AcquisitionPage(FProspectOptions options);

        PageDetectorBase DetectorPage(FProspectOptions options);

        PageADC ADCPage();

        PageFalconCharacterization CharacterizationPage();
    }
}
