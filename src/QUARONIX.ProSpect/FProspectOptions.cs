/*
 * Shows and stores program options in the registry section "Options". _Options drives everything:
 * its rows build the dialog's inputs, supply defaults, and decide between check box and text box.
 * Reads fall back to the default when the stored value is empty. ShowOptions loads every input
 * from storage before showing and writes them all back only on OK. Prompt shares the same storage
 * and keeps a yes/no answer under its key as "True" or "False".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUARONIX.Components;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// Tools › Options. The options are kept in the registry, section "Options", one value per
    /// OPT_* key; a key never set reads as its default. The questions asked through Prompt keep
    /// the answer under their key once "don't ask again" is checked.
    /// </summary>
    public class FProspectOptions : Form
    {
        private const string REG_SECTION = "Options";

        /// <summary>
        /// The options shown in the dialog: key, caption and default value. "True"/"False"
        /// defaults are shown as check boxes.
        /// </summary>
        private static readonly string[,] _Options = new string[,]
        {
            { "OPT_UpdateTimerInterval", "Update interval (ms)", "500" },
            { "OPT_MappingTimerInterval", "Mapping update interval (ms)", "100" },
            { "OPT_AutoUpdateDSP", "Update DSP parameters automatically", "True" },
            { "OPT_EnableHelpText", "Show help text on the graphs", "True" },
            { "OPT_MappingDataFolder", "Mapping data folder", "" },
            { "OPT_MappingDataFilePrefix", "Mapping data file prefix", "mapping" },
            { "OPT_DataHeaderTitle", "Data file title", "" },
            { "OPT_DataHeaderSetup", "Data file setup", "" },
            { "OPT_DataHeaderSample", "Data file sample", "" },
            { "OPT_DataHeaderUserName", "Data file user name", Environment.UserName },
        };

        /// <summary>
        /// The questions asked through Prompt, whose kept answers "Ask all questions again"
        /// clears.
        /// </summary>
        private static readonly string[] _PromptKeys = new string[]
        {
            "OPT_ApplyBeforeRun", "OPT_RestartRunToSetAcqValue", "OPT_SaveIniFileGainMatch",
            "OPT_SaveIniFile", "OPT_SaveSettingsBeforeSwitch"
        };

        /// <summary>
        /// Maps each option key to its CheckBox or TextBox, filled and read back by ShowOptions.
        /// </summary>
        private Dictionary<string, Control> _Inputs = new Dictionary<string, Control>();

        /// <summary>
        /// Each option takes a 28-pixel row. With the ten options, rows start at 12 and end at 292,
        /// so the buttons sit at 300 and the client height is 340.
        /// </summary>
        private FProspectOptions()
        {
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            int top = 12;
            for (int i = 0; i < _Options.GetLength(0); i++)
            {
                Control input;
                // A default that parses as a bool, such as "True", gets a check box. Any other
                // default, including an empty one, gets a label and text box.
                if (IsBool(_Options[i, 2]))
                {
                    input = new CheckBox { Text = _Options[i, 1], Location = new Point(12, top), Size = new Size(396, 20) };
                }
                else
                {
                    Controls.Add(new Label { Text = _Options[i, 1], Location = new Point(12, top + 3), Size = new Size(180, 20) });
                    input = new TextBox { Location = new Point(200, top), Size = new Size(208, 20) };
                }

                // Dictionary.Add throws on a repeated key, so each key in _Options must be unique.
                _Inputs.Add(_Options[i, 0], input);
                Controls.Add(input);
                top += 28;
            }

            Button cmdResetPrompts = new Button { Text = "Ask all questions again", Location = new Point(12, top + 8), Size = new Size(160, 28) };
            cmdResetPrompts.Click += delegate
            {
                // An empty value reads back as empty for these keys, since they have no row in
                // _Options. Prompt then asks again. The values are cleared at once, even if the
                // dialog is then cancelled.
                foreach (string key in _PromptKeys)
                    SetOption(key, string.Empty);
            };

            Button cmdOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, top + 8), Size = new Size(75, 28) };
            Button cmdCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, top + 8), Size = new Size(75, 28) };
            Controls.Add(cmdResetPrompts);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(420, top + 48);
        }

        public static FProspectOptions GetOptions()
        {
            return new FProspectOptions();
        }

        private static bool IsBool(string value)
        {
            bool b;
            return bool.TryParse(value, out b);
        }

        /// <summary>
        /// Keys not in _Options, such as the prompt keys, default to an empty string.
        /// </summary>
        private static string DefaultOption(string key)
        {
            for (int i = 0; i < _Options.GetLength(0); i++)
            {
                if (_Options[i, 0] == key)
                    return _Options[i, 2];
            }

            return string.Empty;
        }

        public string GetOption(string key)
        {
            string value = SysUtilities.RegStrRead(REG_SECTION, key);
            // An empty stored value means "use the default". So clearing the prefix box stores ""
            // and reads back "mapping".
            return (value.Length == 0) ? DefaultOption(key) : value;
        }

        public bool GetOptionBool(string key)
        {
            bool value;
            // Any value that does not parse as a bool counts as false.
            return bool.TryParse(GetOption(key), out value) && value;
        }

        public void SetOption(string key, string value)
        {
            // Null is stored as empty, which reads back as the default.
            SysUtilities.RegStrWrite(REG_SECTION, key, value ?? string.Empty);
        }

        /// <summary>
        /// Asks a yes/no question, unless an answer was kept for <paramref name="key"/> with
        /// "don't ask again", which is then returned without asking.
        /// </summary>
        /// <returns>True for yes.</returns>
        public bool Prompt(string key, string message)
        {
            string kept = GetOption(key);
            // A kept "True" or "False" is returned without showing anything.
            if (IsBool(kept))
                return bool.Parse(kept);

            using (Form f = new Form())
            {
                f.Text = AssemblyHelpers.Product;
                f.Icon = Icon;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.MaximizeBox = f.MinimizeBox = f.ShowInTaskbar = false;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ClientSize = new Size(380, 150);

                CheckBox chkDontAsk = new CheckBox { Text = "Don't ask me again", Location = new Point(12, 118), Size = new Size(180, 20) };
                Button cmdYes = new Button { Text = "&Yes", DialogResult = DialogResult.Yes, Location = new Point(212, 114), Size = new Size(75, 26) };
                Button cmdNo = new Button { Text = "&No", DialogResult = DialogResult.No, Location = new Point(293, 114), Size = new Size(75, 26) };
                f.Controls.Add(new Label { Text = message, Location = new Point(12, 12), Size = new Size(356, 96) });
                f.Controls.Add(chkDontAsk);
                f.Controls.Add(cmdYes);
                f.Controls.Add(cmdNo);
                f.AcceptButton = cmdYes;
                f.CancelButton = cmdNo;

                // Escape maps to No, and closing the window gives Cancel. Anything but Yes counts
                // as no.
                bool answer = f.ShowDialog(Form.ActiveForm) == DialogResult.Yes;
                if (chkDontAsk.Checked)
                    SetOption(key, answer.ToString());

                return answer;
            }
        }

        /// <summary>
        /// Shows the options; OK stores them.
        /// </summary>
        public void ShowOptions(IWin32Window owner)
        {
            // Inputs are reloaded from storage on every showing, so edits from a cancelled showing
            // are dropped.
            foreach (KeyValuePair<string, Control> input in _Inputs)
            {
                if (input.Value is CheckBox)
                    ((CheckBox)input.Value).Checked = GetOptionBool(input.Key);
                else
                    input.Value.Text = GetOption(input.Key);
            }

            // Cancel returns before anything is written.
            if (ShowDialog(owner) != DialogResult.OK)
                return;

            // Every option is written back, including unchanged ones.
            foreach (KeyValuePair<string, Control> input in _Inputs)
            {
                if (input.Value is CheckBox)
                    SetOption(input.Key, ((CheckBox)input.Value).Checked.ToString());
                else
                    SetOption(input.Key, input.Value.Text);
            }
        }
    }
}
