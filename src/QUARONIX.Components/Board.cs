/*
 * Answers capability questions about an acquisition board model and supplies the model-specific
 * acquisition value names, option lists and product names that go with it. Almost every member
 * tests only Type. Variant is read only by ProductName, which passes both values to the static
 * ProductType. ChannelsPerModule and ProductType are static so the configuration classes can call
 * them without a Board instance. Every array-returning property builds a new array on each call,
 * so a caller can change the result without affecting later calls.
 */
using System;

namespace QUARONIX.Components
{
    public class Board
    {
        public readonly BoardType Type;
        /// <summary>
        /// Read only by ProductName, where it chooses between names within one type, such as
        /// mercury with or without mercury4.
        /// </summary>
        private readonly BoardVariant Variant;

        public Board(BoardType type, BoardVariant variant)
        {
            Type = type;
            Variant = variant;
        }

        /// <summary>
        /// Only udxp counts here. udxps is a separate enum member and gives false here and in every
        /// other udxp test except BoardNeedsFdd.
        /// </summary>
        public bool IsUdxp
        {
            get { return Type == BoardType.udxp; }
        }

        public bool SupportsPxiFeatures
        {
            get { return (Type == BoardType.stj || Type == BoardType.xmap); }
        }

        public bool SupportsStjFeatures
        {
            get { return Type == BoardType.stj; }
        }

        /// <summary>
        /// Currently, only STJ and uDXP support user defined ADC offsets.  uDXP supports
        /// auto-adjust offsets.
        /// </summary>
        public bool SupportsAdcOffset
        {
            get { return Type == BoardType.stj || Type == BoardType.udxp; }
        }

        public bool SupportsAutoAdjustOffset
        {
            get { return Type == BoardType.udxp; }
        }

        /// <summary>
        /// This tests the same three types as IsTraceWaitScaled, but the two are separate
        /// properties, so changing one set of types leaves the other unchanged.
        /// </summary>
        public bool NeedsTraceWaitCheck
        {
            get { return (Type == BoardType.stj || Type == BoardType.xmap || Type == BoardType.mercury); }
        }

        public bool NeedTraceTriggerScaling
        {
            get { return Type == BoardType.stj; }
        }

        public bool SupportsBoardInfo
        {
            get { return Type == BoardType.udxp; }
        }

        /// <summary>
        /// True for every type except falconxn, including udxps.
        /// </summary>
        public bool SupportsDspParameters
        {
            get { return Type != BoardType.falconxn; }
        }

        /// <summary>
        /// stj modules can run different firmware (see HandelStj.CodeVar), so the DSP parameter
        /// names can differ from channel to channel.
        /// </summary>
        public bool SupportsMultiDspParameters
        {
            get { return Type == BoardType.stj; }
        }

        public bool NeedsHigherPrecisionStatistics
        {
            get { return Type == BoardType.falconxn; }
        }

        /// <summary>
        /// This lists five types, so only stj and udxps give false.
        /// </summary>
        public bool SupportsSCA
        {
            get { return (Type == BoardType.udxp || Type == BoardType.mercury || 
                Type == BoardType.xmap || Type == BoardType.dxpx10p || Type == BoardType.falconxn); }
        }

        public bool SupportsScaReadoutDuringRun
        {
            get { return Type == BoardType.udxp || Type == BoardType.falconxn; }
        }

        public bool NeedUlongScaData
        {
            get { return Type == BoardType.dxpx10p; }
        }

        public bool NeedsSaveSet
        {
            get { return Type == BoardType.udxp; }
        }

        /// <summary>
        /// This depends on Type alone, so mercury gives false even when its mercury4 variant has 4
        /// channels in ChannelsPerModule.
        /// </summary>
        public bool IsMultiChannel
        {
            get { return Type == BoardType.xmap || Type == BoardType.stj || Type == BoardType.falconxn; }
        }

        /// <summary>
        /// A negative test, so it gives false only for stj and falconxn.
        /// </summary>
        public bool SupportsBaseline
        {
            get { return Type != BoardType.stj && Type != BoardType.falconxn; }
        }

        public bool SupportsBaselineHistory
        {
            get { return Type == BoardType.dxpx10p; }
        }

        public bool SupportsGainMatch
        {
            get { return Type != BoardType.falconxn; }
        }

        public bool SupportsTraceTrigger
        {
            get { return Type == BoardType.stj || Type == BoardType.udxp; }
        }

        public bool SupportsTraceTriggerEnable
        {
            get { return Type == BoardType.stj; }
        }

        /// <summary>
        /// stj maps to Analog_Digital and udxp to BaseGain_GainTrim. Every other type, udxps
        /// included, maps to None.
        /// </summary>
        public RoiCalibrationOptions RoiCalibrationOptions
        {
            get {
                switch (Type)
                {
                    case BoardType.stj:
                        return RoiCalibrationOptions.Analog_Digital;
                    case BoardType.udxp:
                        return RoiCalibrationOptions.BaseGain_GainTrim;
                    default:
                        return RoiCalibrationOptions.None;
                }
            }
        }

        public bool SupportsGainTrimOptimization
        {
            get { return Type == BoardType.udxp; }
        }

        public bool SupportsMapping
        {
            get { return Type == BoardType.xmap || Type == BoardType.mercury || 
                Type == BoardType.stj || Type == BoardType.falconxn; }
        }

        public bool SupportsScaMapping
        {
            get { return Type == BoardType.xmap; }
        }

        /// <summary>
        /// Because this is a negative test, it is also true for dxpx10p and udxp, which
        /// SupportsMapping rejects.
        /// </summary>
        public bool SupportsListModeMapping
        {
            get { return Type != BoardType.mercury && Type != BoardType.falconxn; }
        }

        /// <summary>
        /// A negative test, so it is true for every type except stj, including types for which
        /// SupportsMapping is false.
        /// </summary>
        public bool SupportsMcaMapping
        {
            get { return Type != BoardType.stj; }
        }

        public bool SupportsMcaResume
        {
            get { return Type != BoardType.falconxn; }
        }

        public bool SupportsMcaReadAlways
        {
            get { return Type != BoardType.falconxn; }
        }

        public bool SupportsSerialNumber
        {
            get { return Type == BoardType.udxp || Type == BoardType.falconxn; }
        }

        public bool SupportsCpldAndFpgaVersions
        {
            get { return Type == BoardType.xmap || 
                Type == BoardType.stj || Type == BoardType.mercury; }
        }

        public bool SupportsUsbVersion
        {
            get { return Type == BoardType.udxp || Type == BoardType.mercury; }
        }

        public bool SupportsMinimumGapTime
        {
            get { return Type != BoardType.udxp && Type != BoardType.falconxn; }
        }

        public bool SupportsRunActive
        {
            get { return Type != BoardType.udxp; }
        }

        public bool NeedsIoPriority
        {
            get { return Type == BoardType.udxp; }
        }

        /// <summary>
        /// Module.IsFirmwareRequired builds a Board and reads this, so changing the set here
        /// changes which module types need a firmware file.
        /// </summary>
        public bool NeedsFdd
        {
            get { return Type != BoardType.udxp && Type != BoardType.falconxn; }
        }

        public bool NeedsSaveIni
        {
            get { return Type != BoardType.udxp; }
        }

        public bool SupportsPresetType
        {
            get { return Type != BoardType.udxp; }
        }

        /// <summary>
        /// This is derived from SupportedTraceTypes and builds that array on each read. For
        /// example, dxpx10p falls through to the one-entry {"ADC"} list and gives false, while udxp
        /// has 9 entries and gives true.
        /// </summary>
        public bool SupportsMultiTracetypes { get { return SupportedTraceTypes.Length > 1; } }

        public bool IsTraceWaitScaled
        {
            get { return (Type == BoardType.stj || Type == BoardType.xmap || Type == BoardType.mercury); }
        }

        public bool SupportsTraceWait
        {
            get { return Type != BoardType.falconxn; }
        }

        public bool SupportsBaseEvtHi
        {
            get { return Type != BoardType.dxpx10p; }
        }

        public bool NeedsRecalculateBaselineInc
        {
            get { return Type == BoardType.dxpx10p; }
        }

        public bool SupportsPreampTypeSwitching
        {
            get { return Type == BoardType.xmap; }
        }

        public bool SupportsPreampTypeReading
        {
            get { return Type == BoardType.udxp; }
        }

        public bool SupportsPreampGain
        {
            get { return Type != BoardType.udxp && Type != BoardType.falconxn; }
        }

        public bool NeedsAdcPercentRule
        {
            get { return Type == BoardType.dxpx10p; }
        }

        public bool SupportsClockSpeed
        {
            get { return Type == BoardType.udxp || Type == BoardType.falconxn; }
        }

        public bool SupportsScopeDecimation => Type == BoardType.falconxn;

        public bool SupportsBaselineThreshold
        {
            get { return Type != BoardType.stj; }
        }

        public bool SupportsDefaultOffsets
        {
            get { return Type != BoardType.udxp && Type != BoardType.dxpx10p; }
        }

        public bool SupportsEnergyLivetime
        {
            get { return Type != BoardType.stj && Type != BoardType.udxp && Type != BoardType.falconxn; }
        }

        /// <summary>
        /// Returns null for every type except stj and udxp, so callers must check for null before
        /// using the list. These are the same two types for which SupportsTraceTrigger is true.
        /// </summary>
        public string[] SupportedTraceTriggerTypes
        {
            get
            {
                if (Type == BoardType.stj)
                    return new[] { "Triggering Disabled", "Threshold", "MCA Event", "Overflow Event", "Underflow Event", 
                        "ADC Out of Range", "GATE Edge", "Fast Pileup", "Slow Pileup" };
                if (Type == BoardType.udxp)
                    return new[] { "Triggering Disabled", "Fast Trigger", "Intermediate/Slow Trigger", "MCA Event",
                        "Overflow Event", "Underflow Event", "Fast Pileup", "Slow Pileup", "ADC Out-of-Range" };
                return null;
            }
        }

        /// <summary>
        /// dxpx10p, falconxn and udxps all reach the final one-entry list.
        /// </summary>
        public string[] SupportedTraceTypes
        {
            get
            {
                if (Type == BoardType.mercury || Type == BoardType.xmap)
                    return new[] { "ADC", "Baseline History", "Trigger Filter", "Baseline Filter", 
                        "Energy Filter", "Baseline Samples", "Energy Samples" };
                if (Type == BoardType.stj)
                    return new[] { "ADC", "ADC Average", "Fast Filter", "Baseline Samples", "Baseline Average", 
                    "Subtracted Baseline Samples", "Scaled Baseline Samples","Variance","Raw Energy", "Subtracted Raw Energy", 
                    "Scaled Energy" };
                if (Type == BoardType.udxp)
                    return new[] { "ADC", "ADC Average", "Fast Filter", 
                        "Raw Intermediate Filter", "Baseline Samples", "Baseline Average",
                    "Scaled Intermediate Filter", "Raw Slow Filter", "Scaled Slow Filter" };
                return new[] { "ADC" };
            }
        }

        /// <summary>
        /// The falconxn and udxp lists lack LiveTime. Every other type gets all five PresetType
        /// members.
        /// </summary>
        public PresetType[] SupportedPresetTypes
        {
            get
            {
                if (Type == BoardType.falconxn || Type == BoardType.udxp)
                    return new[] { PresetType.None, PresetType.RealTime, PresetType.McaEvents, PresetType.InputTriggers };
                return new[] {PresetType.None, PresetType.RealTime, PresetType.LiveTime, PresetType.McaEvents, 
                    PresetType.InputTriggers };
            }
        }

        /// <summary>
        /// udxp reads this setting under a different name. Every other type, udxps included, gets
        /// the first spelling. The next two properties follow the same pattern.
        /// </summary>
        public string AcquisitionNameMaxWidth
        {
            get
            {
                if (Type != BoardType.udxp)
                    return "maxwidth";
                else
                    return "max_width";
            }
        }

        public string AcquisitionNameTriggerPeakingTime
        {
            get
            {
                if (Type != BoardType.udxp)
                    return "trigger_peaking_time";
                else
                    return "trigger_peak_time";
            }
        }

        public string AcquisitionNamePolarity
        {
            get
            {
                if (Type != BoardType.udxp)
                    return "detector_polarity";
                else
                    return "polarity";
            }
        }

        /// <summary>
        /// The same name is returned for every type, including udxp and falconxn, for which
        /// SupportsPreampGain is false.
        /// </summary>
        public string AcquisitionNamePreampGain
        {
            get
            {
                return "preamp_gain";
            }
        }

        /// <summary>
        /// Returns null for every type except udxp and falconxn, so a caller must handle the case
        /// where no name exists.
        /// </summary>
        public string AcquisitionNamePreampValue
        {
                get
            {
                if (Type == BoardType.udxp)
                    return "preamp_value";
                else if (Type == BoardType.falconxn)
                    return "decay_time";
                else
                    return null;
            }
        }

        /// <summary>
        /// udxp and dxpx10p ignore decimation. Other types append it as a decimal number, so xmap
        /// with decimation 2 gives "peak_sample_offset2".
        /// </summary>
        public string AcqusitionNamePeakSamOffset(int decimation)
        {
            switch (Type)
            {
                case BoardType.udxp:
                case BoardType.dxpx10p:
                    return "peaksam_offset";
                default:
                    return "peak_sample_offset" + decimation;
            }
        }

        public string AcqusitionNamePeakIntOffset(int decimation)
        {
            switch (Type)
            {
                case BoardType.udxp:
                case BoardType.dxpx10p:
                    return "peakint_offset";
                default:
                    return "peak_interval_offset" + decimation;
            }
        }

        /// <summary>
        /// Three spellings are used: dxpx10p, udxp, and all other types.
        /// </summary>
        public string AcquisitionNameGapTime
        {
            get
            {
                switch (Type)
                {
                    case BoardType.dxpx10p:
                        return "actual_gap_time";
                    case BoardType.udxp:
                        return "energy_gap_time";
                    default:
                        return "gap_time";
                }
            }
        }

        /// <summary>
        /// Only udxp gets "Gap Time". Every other type gets "Actual Gap Time", even types whose
        /// parameter name from AcquisitionNameGapTime is plain "gap_time".
        /// </summary>
        public string AcquisitionPrettyNameGapTime
        {
            get
            {
                switch (Type)
                {
                    case BoardType.udxp:
                        return "Gap Time";
                    default:
                        return "Actual Gap Time";
                }
            }
        }

        /// <summary>
        /// The list shrinks by board type: stj offers 1 mode, falconxn offers 2, and every other
        /// type offers 3.
        /// </summary>
        public string[] PixelAdvanceModes
        {
            get
            {
                switch (Type)
                {
                    case BoardType.stj:
                        return new[] {"User"};
                    case BoardType.falconxn:
                        return new[] {"User", "Gate"};
                    default:
                        return new[] {"User", "Gate", "Sync"};
                }
            }
        }

        public string[] InputLogicPolarities
        {
            get
            {
                return new[] {"Active High", "Active Low"};
            }
        }

        /// <summary>
        /// Non-udxp types get an empty array rather than null, so callers can loop over the result
        /// without a null check.
        /// </summary>
        public string[] PreloadAcquisitionValueNames
        {
            get
            {
                switch (Type)
                {
                    case BoardType.udxp:
                        return new[] { "baseline_threshold", "trigger_threshold", "energy_threshold", "mca_bin_width",
                            "baseline_length", "number_mca_channels", "preamp_value", "polarity" };
                    default:
                        return new string[0];
                }
            }
        }

        public bool SupportsUserPixelAdvanceMode
        {
            get { return Type == BoardType.falconxn; }
        }

        /// <summary>
        /// Both lists are powers of two written as strings. stj gets 1 through 2048 (12 entries);
        /// every other type gets 2 through 65536 (16 entries).
        /// </summary>
        public string[] BaselineAverageValues
        {
            get
            {
                switch (Type)
                {
                    case BoardType.stj:
                        return new[] { "1", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024", "2048" };
                    default:
                        return new[] { "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024", "2048", 
                            "4096", "8192", "16384", "32768", "65536" };
                }
            }
        }

        public string ProductName
        {
            get { return ProductType(Type, Variant); }
        }

        /// <summary>
        /// Compares against each enum member's name, case-sensitively, and not against its
        /// Description text. So "xmap" gives BoardType.xmap, while "XMAP" or an unknown string
        /// gives null.
        /// </summary>
        public static BoardType? MapModuleTypeToBoardType(string moduleType)
        {
            foreach (BoardType type in Enum.GetValues(typeof(BoardType)))
            {
                if (moduleType == type.ToString())
                    return type;
            }
            return null;
        }

        /// <summary>
        /// Same as NeedsFdd, except that udxps also gives false here.
        /// </summary>
        public bool BoardNeedsFdd
        {
            get { return Type != BoardType.udxp && Type != BoardType.udxps && Type != BoardType.falconxn; }
        }

        /// <summary>
        /// Only the mercury case looks at the variant. For example, (mercury, mercury4) gives 4,
        /// (mercury, none) gives 1 and (stj, any) gives 32.
        /// </summary>
        public static int ChannelsPerModule(BoardType type, BoardVariant variant)
        {
            switch (type)
            {
                case BoardType.xmap:
                    return 4;
                case BoardType.mercury:
                    return (variant == BoardVariant.mercury4) ? 4 : 1;
                case BoardType.stj:
                    return 32;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// The variant matters only for mercury and udxp. A type with no case of its own, currently
        /// only udxps, falls to the default branch and returns its enum name.
        /// </summary>
        public static string ProductType(BoardType type, BoardVariant variant)
        {
            switch (type)
            {
                case BoardType.dxpx10p:
                    return "Saturn";
                case BoardType.mercury:
                    return variant == BoardVariant.mercury4 ? "Mercury4" : "Mercury";
                case BoardType.udxp:
                    switch (variant)
                    {
                        case BoardVariant.galreria:
                            return "GALRERIA DPP2";
                        case BoardVariant.pcpmb:
                            return "PCPMB";
                        default:
                            return "microDXP";
                    }
                case BoardType.xmap:
                    return "XMAP";
                case BoardType.stj:
                    return "MPX-32D";
                case BoardType.falconxn:
                    return "FalconXn";
                default:
                    return type.ToString();
            }
        }

        /// <summary>
        /// stj gives 100 and every other type gives 5.0. Detector's constructor sets its own gain
        /// and does not call this.
        /// </summary>
        public static double DefaultGain(BoardType type)
        {
            if (type == BoardType.stj)
                return 100;
            else
                return 5.0;
        }
    }
}
