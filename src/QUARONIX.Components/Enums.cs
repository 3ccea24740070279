/*
 * Declares the option sets for boards, detectors, interfaces, presets and calibration. Where a
 * Description attribute is present, it carries the display text. The member names of BoardType,
 * DetectorType and Interface are themselves written to the configuration file through ToString(),
 * and MapModuleTypeToBoardType parses BoardType member names, so renaming one of these members
 * changes the file format. udxp and udxps share one description.
 */
using System.ComponentModel;

namespace QUARONIX.Components
{
    public enum Attenuation
    {
        [Description("0dB")]
        _0dB,
        [Description("-6dB")]
        MinusSixdB,
        [Description("ground")]
        Ground,
    };
    
    /// <summary>
    /// The member names are written as module_type and matched by Board.MapModuleTypeToBoardType,
    /// so they must stay the exact strings the file uses.
    /// </summary>
    public enum BoardType
    {
        [Description("Saturn")]
        dxpx10p,
        [Description("Mercury")]
        mercury,
        [Description("STJ")]
        stj,
        [Description("microDXP")]
        udxp,
        [Description("microDXP")]
        udxps,
        [Description("XMAP")]
        xmap,
        [Description("FalconXn")]
        falconxn,
    };
    
    public enum BoardVariant
    {
        none,
        mercury4,
        galreria,
        pcpmb,
    };
    
    public enum Coupling
    {
        AC,
        DC,
    };
    
    public enum DecayTime
    {
        Long,
        Medium,
        Short,
        [Description("Very short")]
        VeryShort,
    };
    
    public enum DetectorPolarity
    {
    	[Description("-")]
        negative,
        [Description("+")]
        positive,
    };
    
    /// <summary>
    /// Written as "type = reset" or "type = rc_feedback" by Detector.ToString.
    /// </summary>
    public enum DetectorType
    {
        reset,
        rc_feedback
    };
    
    public enum GainCalibration
    {
        AnalogGain,
        DigitalGain,
        GainTrim,
        AdjustPercentRule,
    };
    
    /// <summary>
    /// Module.ToString writes these names as the interface value and uses them to choose which
    /// address fields follow. Any member without its own case, usb2 for example, writes
    /// device_number.
    /// </summary>
    public enum Interface
    {
        usb2,
        pxi,
        serial,
        inet,
    };
    
    public enum PresetType
    {
        [Description("None")]
        None,
        [Description("Fixed Real Time")]
        RealTime,
        [Description("Fixed Energy Live Time")]
        LiveTime,
        [Description("Fixed MCA Events")]
        McaEvents,
        [Description("Fixed Input Triggers")]
        InputTriggers,
    };
    
    public enum RoiCalibrationOptions
    {
        Analog_Digital,
        BaseGain_GainTrim,
        None,
    };
}
