namespace QUARONIX.Components
{
    /// <summary>
    /// Utility extensions to and wrappers around the QUARONIX Handel library, specifically
    /// for STJ-specific features of the API.
    /// </summary>
    public static class HandelStj
    {
        /// <summary>
        /// The numbers are the CODEVAR values a module reports; any other value is treated as an
        /// error.
        /// </summary>
        public enum CodeVar
        {
            STJ = 0,
            PMT256 = 10,
            PMTTrigger = 11
        }
				
        /// <returns>
        /// Return the first module in the system with a PMT Trigger Module
        /// </returns>
        public static int? FindPmtTriggerModule(HandelWrap handel)
        {
            var codevar = 0;

            var pmtTriggerModuleIndex = ((int?)null);

            for (int channelindex = handel.Channels.First; channelindex != -1; channelindex = handel.Channels.NextModule(channelindex))
            {
                codevar = handel.GetParameter(channelindex, "CODEVAR");

                if (!System.Enum.IsDefined(typeof(CodeVar), codevar))
                {
                    throw new HandelException("Invalid CODEVAR " + codevar + " returned from module");
                }

                if ((CodeVar)codevar == CodeVar.PMTTrigger)
                {
                    // Converts the channel index into its module index, which is what callers
                    // receive.
                    pmtTriggerModuleIndex = handel.Channels.ModuleIndex(channelindex);
                    break;
                }
            }

            return pmtTriggerModuleIndex;
        }

        /// <summary>
        /// Reads CODEVAR from the active channel and throws HandelException for a value outside
        /// CodeVar.
        /// </summary>
        public static CodeVar DetectModuleType(HandelWrap handel)
        {
            var codevar = handel.GetParameter("CODEVAR");

            if (!System.Enum.IsDefined(typeof(CodeVar), codevar))
            {
                throw new HandelException("Invalid CODEVAR " + codevar + " returned from module");
            }

            return (CodeVar)codevar;
        }
    }
}
