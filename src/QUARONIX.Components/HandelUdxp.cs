/*
 * Answers hardware capability questions for the active board. When Board.IsUdxp is false, each
 * query returns a fixed Board property. For Udxp boards it reads the get_board_features bitmask
 * and tests the bit whose position is the Features value. ADC offset is the exception, because it
 * depends on the detector type.
 */
using System;

namespace QUARONIX.Components
{
    //Contains a sprinkling of features for the USB2Spectrometer hardware.
    public static class HandelUdxp
    {
        private enum Features
        {
            /// <summary>
            /// Bit positions: UpdatedSca = 2 tests mask 4, so a bitmask of 6 (bits 1 and 2) reports
            /// both SCA and SCA readout.
            /// </summary>
            Sca = 1,
            UpdatedSca = 2,
            TraceTriggers = 3,
            MultiTraceTypes = 4,
            UpdatedBoardInfo = 5
        }

        private static Boolean Supports(HandelWrap handel, Features feature)
        {
            return Supports(handel, feature, handel.Channels.ActiveIndex);
        }

        private static Boolean Supports(HandelWrap handel, Features feature, int channelIndex)
        {
            var features = (uint)0;
            handel.BoardOperation(channelIndex, "get_board_features", ref features);

            if ((features & (1 << (int)feature)) != 0)
            {
                return true;
            }

            return false;
        }

        //Check if the latest firmware supports it or do the hardcoded version numbers
        public static Boolean SupportsSca(HandelWrap handel)
        {
            if (!handel.Board.IsUdxp)
            {
                return handel.Board.SupportsSCA;
            }

            return Supports(handel, Features.Sca);
        }

        public static Boolean SupportsScaReadout(HandelWrap handel)
        {
            if (!handel.Board.IsUdxp)
            {
                return handel.Board.SupportsSCA;
            }

            return Supports(handel, Features.UpdatedSca);
        }

        /// <summary>
        /// Reads the bitmask from the given channel's board instead of the active one. The IsUdxp
        /// check still uses handel.Board regardless of channelIndex.
        /// </summary>
        public static Boolean SupportsScaReadout(HandelWrap handel, int channelIndex)
        {
            if (!handel.Board.IsUdxp)
            {
                return handel.Board.SupportsSCA;
            }

            return Supports(handel, Features.UpdatedSca, channelIndex);
        }

        public static Boolean SupportsTraceTrigger(HandelWrap handel)
        {
            if (!handel.Board.IsUdxp)
            {
                return handel.Board.SupportsTraceTrigger;
            }

            return Supports(handel, Features.TraceTriggers);
        }

        public static Boolean SupportsMultiTraceTypes(HandelWrap handel)
        {
            if (!handel.Board.IsUdxp)
            {
                return handel.Board.SupportsMultiTracetypes;
            }

            return Supports(handel, Features.MultiTraceTypes);
        }

        public static Boolean SupportsUsbVersion(HandelWrap handel)
        {
            if (!handel.Board.IsUdxp)
            {
                return handel.Board.SupportsUsbVersion;
            }

            // On Udxp boards, USB version support follows the updated board info bit (position 5).
            return UseUpdatedBoardInfo(handel);
        }

        //Detects whether the board reports the updated board info structures.
        public static Boolean UseUpdatedBoardInfo(HandelWrap handel)
        {
            // Non-Udxp boards never use the updated board info structures, so this returns false
            // rather than a Board property.
            if (!handel.Board.IsUdxp)
            {
                return false;
            }

            return Supports(handel, Features.UpdatedBoardInfo);
        }

        public static Boolean SupportsAdcOffset(HandelWrap handel)
        {
            if (!handel.Board.IsUdxp)
            {
                return handel.Board.SupportsAdcOffset;
            }

            // For Udxp boards, ADC offset support comes from the detector type, not from a
            // firmware bit, and holds only for reset detectors.
            return handel.DetectorType == DetectorType.reset;
        }
    }
}
