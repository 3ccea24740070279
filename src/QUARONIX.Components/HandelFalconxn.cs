/*
 * Tells whether a board has the 50 ohm termination or attenuation-ground feature by reading the
 * get_board_features bitmask from the active channel's board and testing one bit.
 */
namespace QUARONIX.Components
{
    using System;

    public static class HandelFalconxn
    {
        private enum Features
        {
            /// <summary>
            /// Each value is a bit position: Termination50Ohm tests mask 1 &lt;&lt; 17 = 0x20000,
            /// and AttenuationGround tests 0x40000.
            /// </summary>
            Termination50Ohm = 17,
            AttenuationGround = 18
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

        public static Boolean SupportsTermination50Ohm(HandelWrap handel)
        {
            return Supports(handel, Features.Termination50Ohm);
        }

        public static Boolean SupportsAttenuationGround(HandelWrap handel)
        {
            return Supports(handel, Features.AttenuationGround);
        }
    }
}
