namespace QUARONIX.Components
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Handel error class.
    /// </summary>
    public static class HandelError
    {
        private const int QUARONIX_SUCCESS = 0;

        public const int QUARONIX_NOT_ACTIVE = 11;
        public const int QUARONIX_BAD_NAME = 306;
        public const int QUARONIX_NOT_FOUND = 321;
        public const int QUARONIX_NEEDS_BOARD_TYPE = 329;
        public const int QUARONIX_NOSUPPORT_VALUE = 603;
        public const int QUARONIX_UNKNOWN_VALUE = 604;
        public const int QUARONIX_NO_SPECTRUM = 691;
        public const int QUARONIX_TIMEOUT = 610;

        [DllImport("handel.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr quaronixGetErrorText(int errorcode);

        /// <summary>
        /// Copies the native string returned by handel.dll without freeing it.
        /// </summary>
        private static string TranslateErrorCode(int errorCode)
        {
            return Marshal.PtrToStringAnsi(quaronixGetErrorText(errorCode));
        }

        /// <summary>Determines if the Handel library is successful.</summary>
        /// <param name="errorCode">
        /// Specifies the error code.
        /// </param>
        /// <returns>
        /// The success (Boolean).
        /// </returns>
        public static bool IsSuccess(int errorCode)
        {
            return QUARONIX_SUCCESS == errorCode;
        }

        /// <summary>
        /// Checks the value of the error code as returned from Handel.
        /// </summary>
        /// <param name="errorCode">
        /// Specifies the error code as returned from Handel.
        /// </param>
        /// <param name="context">    
        /// Specifies the optional error prefix text.
        /// </param>
        public static void Check(int errorCode, string context = null)
        {
            // 0 is the only success code. Every other value, including the named codes above,
            // raises an exception.
            if (QUARONIX_SUCCESS == errorCode)
            {
                return;
            }

            var errorMessage = "Error #" + errorCode + " returned from Handel: "
                + TranslateErrorCode(errorCode);
            if (context != null)
            {
                // The caller's context is added on its own line after the Handel message.
                errorMessage = string.Format("{0}{1}{2}", errorMessage, Environment.NewLine, context);
            }

            throw new HandelException(errorMessage, errorCode);
        }
    }
}
