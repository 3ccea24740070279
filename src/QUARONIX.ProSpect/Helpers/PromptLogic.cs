using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QUARONIX.Components;

namespace QUARONIX.ProSpect.Helpers
{
    /// <summary>
    /// Handles prompting logic.
    /// 
    /// </summary>
    public static class PromptLogic
    {
        /// <summary>
        /// Prompts user if command is to be executed while busy.
        /// 
        /// </summary>
        /// <param name="actionText">the text of the action label</param>
        /// <param name="status">Handel status</param>
        /// <param name="showMessageBox">method that will display message box or something that serves the same purpose</param>
        /// <returns>True if command should be executed; false if not.</returns>
        public static bool PromptHandelReady(string actionText, HandelStatus status, DShowMessageBox showMessageBox)
        {
            // Only the two idle states skip the prompt entirely; every other status either
            // blocks the command or asks for confirmation.
            HashSet<HandelStatus> readyStatus = new HashSet<HandelStatus> { HandelStatus.Ready, HandelStatus.Stopped };
            if (readyStatus.Contains(status)) return true;

            #region Warning Messages
            string warningMessage = null;
            MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
            MessageBoxIcon icon = MessageBoxIcon.Question;
            string text = String.Format("\r\n\r\nAre you sure you want to {0}?\r\n\r\n" +
                                        "Press OK to continue to {0}, or cancel to return to ProSpect.",
                                         actionText);
            // Prompting; do so by packaging the showMessageBox call into a lambda so that it doesn't have to be repeated many times
            Func<DialogResult> warningPrompt = () => showMessageBox(warningMessage + text, "ProSpect Option", buttons, icon, MessageBoxDefaultButton.Button1);

            // These states refuse the command outright: the user only gets an OK button and the
            // method always returns false, whatever they press.
            HashSet<HandelStatus> exclusiveStatus = new HashSet<HandelStatus> { HandelStatus.Error, HandelStatus.Startingup, HandelStatus.Switching };
            if (exclusiveStatus.Contains(status))
            {
                // The lambda reads warningMessage, text, buttons and icon when it runs, so these
                // must be reassigned before warningPrompt is called.
                warningMessage = "ProSpect is busy.";
                text = String.Format("\r\n\r\nPlease stop current operation before trying to {0}.\r\n", actionText);
                buttons = MessageBoxButtons.OK;
                icon = MessageBoxIcon.Exclamation;
                warningPrompt();
                return false;
            }

            // Statuses outside every set here leave warningMessage null, so the command proceeds
            // without any prompt.
            if (status == HandelStatus.Running)
                warningMessage = "An active run is in progress.";
            else if (status == HandelStatus.SpecialRun)
                warningMessage = "An active special run is in progress.";
            else if (status == HandelStatus.Mapping)
                warningMessage = "An active mapping is in progress.";

            #endregion

            // A null warningMessage means no busy state applies; only the three active-run states
            // reach the OK/Cancel question.
            if (warningMessage != null)
            {
                // Anything but OK, including closing the box, cancels the command.
                if (warningPrompt() != DialogResult.OK)
                    return false;
            }
                
            return true;
        }

    }
}
