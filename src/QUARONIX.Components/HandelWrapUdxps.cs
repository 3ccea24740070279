namespace QUARONIX.Components
{
    using System.Text;

    /// <summary>
    /// <para>A derived class that encompasses Handel functionality specific to Udxp boards.</para>
    /// </summary>
    public class HandelWrapUdxps : HandelWrap
    {
        private const string RESET_COMMAND = "reset";

        /// <summary>Initializes a new instance of the <see cref="HandelWrapUdxps"/> class.</summary>
        public HandelWrapUdxps()
        {
        }

        /// <summary>
        /// Sends the command and its raw byte payload to the active channel alias; any nonzero
        /// Handel status is raised as a HandelException.
        /// </summary>
        public void ExecuteCommand(string command, byte[] data)
        {
            HandelError.Check(quaronixSetAcquisitionValues(Channels.ActiveAlias, command, data));
        }

        /// <summary>
        /// Same as the byte overload, for commands whose data is passed as text.
        /// </summary>
        public void ExecuteCommand(string command, StringBuilder data)
        {
            HandelError.Check(quaronixSetAcquisitionValues(Channels.ActiveAlias, command, data));
        }

        public void Reset()
        {
            // The status code is not passed to HandelError.Check, so a failed reset raises no
            // exception here.
            quaronixSetAcquisitionValues(Channels.ActiveAlias, RESET_COMMAND, new byte[0]);
        }
    }
}
