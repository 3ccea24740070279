/*
 * Drives the acquisition, detector, system and STJ auxiliary configuration pages of FMain from end
 * to end. Each test opens a sample configuration through ProgramHarness, reaches private pages,
 * fields and handlers by name, types values or clicks as a user would, and then checks both the
 * controls and the values that HandelWrap.GetHandel() reports. Dialogs raised during a test are
 * answered Yes through ProgramHarness.AnswerDialogs, and the text of their first label is kept for
 * the assertions. Every test closes its form in a finally block, and disposes the dialog answerer
 * where it made one, so a failed assertion leaves no window open.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect;
using QUARONIX.ProSpect.ConfigPages;
using QUARONIX.ProSpect.GraphPages;
using QUARONIX.UI;
using Xunit;

namespace QUARONIX.Tests
{
    public class ConfigPageJobsTests
    {
        /// <summary>Types into an acquisition input as a user does.</summary>
        private static void Type(AcquisitionInput input, string text)
        {
            // The last child control of an AcquisitionInput is taken as its text box. It is
            // focused before its text is set, the same order that a user's click and typing
            // follow.
            Control box = input.Controls.OfType<Control>().Last();
            box.Select();
            box.Text = text;
        }

        /// <summary>
        /// Columns: the sample file, a group box this board shows, the Handel acquisition tag, the
        /// input that edits it, and a group box this board hides.
        /// </summary>
        [Theory]
        [InlineData("xmap.ini", "groupBoxThreshold", "trigger_threshold", "acqTriggerThreshold", "groupBoxFalconPulseControl")]
        [InlineData("mercury.ini", "groupBox7", "baseline_cut", "acqBaselineCut", "groupBoxResetBlanking")]
        [InlineData("dxpx10p.ini", "groupBoxMCA", "adc_percent_rule", "acqDynamicRange", "groupBoxGate")]
        [InlineData("stj.ini", "groupBoxThreshold", "energy_threshold", "acqEnergyThreshold", "groupBoxFalconPulseControl")]
        [InlineData("falconxn.ini", "groupBoxFalconPulseControl", "min_pulse_pair_separation", "acqMinPulsePairSeparation", "groupBoxThreshold")]
        public void AcquisitionPageShowsTheBoardsValuesAndAppliesChanges(string sample, string shown, string tag, string inputName, string hidden)
        {
            FMain form = ProgramHarness.Open(sample);
            try
            {
                var page = ProgramHarness.Field<ConfigPage>(form, "_PageAcquisition");
                Assert.True(ProgramHarness.Find<GroupBox>(page, shown).Visible);
                Assert.False(ProgramHarness.Find<GroupBox>(page, hidden).Visible);

                var input = ProgramHarness.Find<AcquisitionInput>(page, inputName);
                double before = input.AcquisitionValue;
                // The text typed is one displayed unit above the current value, since the box
                // shows the value divided by the scale factor. For example, a value of 2 with a
                // factor of 0.5 types "5".
                Type(input, (before / input.AcquisitionScaleFactor + 1).ToString());
                // Typing alone only marks the page as needing an Apply; nothing has reached the
                // board yet.
                Assert.True(page.NeedApply);
                // The Apply handler is called directly by name, with a null sender.
                ProgramHarness.Call(page, "cmdAcquisitionApply_Click", null, EventArgs.Empty);

                Assert.False(page.NeedApply);
                Assert.NotEqual(before, input.AcquisitionValue);
                // After Apply, the value that the input shows must be the value that Handel holds
                // for the tag.
                Assert.Equal(input.AcquisitionValue, HandelWrap.GetHandel().GetAcquisitionValue(tag));
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        /// <summary>
        /// Pressing Enter in an input while the MCA run is going raises a question. The Yes answer
        /// must apply the value, and the run must be running again afterwards.
        /// </summary>
        [Theory]
        [InlineData("xmap.ini", "acqEnergyThreshold", "energy_threshold", "Energy")]
        [InlineData("udxp.ini", "acqTriggerThreshold", "trigger_threshold", "Trigger")]
        public void EnterDuringARunAsksToApplyAndRestartsTheRun(string sample, string inputName, string acqName, string shownName)
        {
            FMain form = ProgramHarness.Open(sample);
            string asked = null;
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                asked = dialog.Controls.OfType<Label>().First().Text;
                dialog.DialogResult = DialogResult.Yes;
                return true;
            });
            try
            {
                var page = ProgramHarness.Field<ConfigPage>(form, "_PageAcquisition");
                var input = ProgramHarness.Find<AcquisitionInput>(page, inputName);
                // Starts the run first, so that the Enter press falls on a running acquisition.
                ProgramHarness.Field<GraphPage>(form, "_PageMCA").Start();
                Assert.Equal(HandelStatus.Running, HandelWrap.GetHandel().CurrentStatus);

                Type(input, "0.5");
                ProgramHarness.Call(input, "Input_KeyDown", null, new KeyEventArgs(Keys.Enter));
                // Pumps messages for 1500 ms, so work queued by the key press can finish before
                // the checks.
                ProgramHarness.Pump(1500);

                // The question names the input by its shown name, "Energy" or "Trigger", rather
                // than by its Handel tag.
                Assert.Contains(shownName, asked);
                Assert.Equal(0.5, HandelWrap.GetHandel().GetAcquisitionValue(acqName));
                Assert.Equal(HandelStatus.Running, HandelWrap.GetHandel().CurrentStatus);
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void FilterDialogAppliesValuesAndRemovesAnOffsetLeftToTheDefault()
        {
            FMain form = ProgramHarness.Open("xmap.ini");
            try
            {
                var handel = HandelWrap.GetHandel();
                var page = ProgramHarness.Field<ConfigPage>(form, "_PageAcquisition");
                // The button handler creates the filter dialog and keeps it in the page's
                // _FEditFilterParam field, which the next line reads.
                ProgramHarness.Call(page, "btnFiltersEditParameters_Click", null, EventArgs.Empty);
                var dialog = ProgramHarness.Field<FEditFilterParam>(page, "_FEditFilterParam");
                // A short pump lets the dialog show and fill its inputs before they are read.
                ProgramHarness.Pump(200);
                var useDefault = ProgramHarness.Find<CheckBox>(dialog, "chkUseDefaultPeakSamp");
                // The dialog opens showing the board's current peaking time, with the default
                // peak-sample offset in use.
                Assert.Equal(handel.GetAcquisitionValue("peaking_time"), ProgramHarness.Find<AcquisitionInput>(dialog, "acqEnergyPeaking").AcquisitionValue);
                Assert.True(useDefault.Checked);
                Assert.InRange(dialog.Height, 400, 700); // its group boxes don't grow at each layout

                Type(ProgramHarness.Find<AcquisitionInput>(dialog, "acqTriggerPeaking"), "0.4");
                // Unchecking the default lets an explicit offset be typed and applied.
                useDefault.Checked = false;
                var offset = ProgramHarness.Find<AcquisitionInput>(dialog, "acqPeakSampleOffset");
                Type(offset, "0.32");
                ProgramHarness.Call(dialog, "cmdApply_Click", null, EventArgs.Empty);
                Assert.Equal(0.4, handel.GetAcquisitionValue("trigger_peaking_time"));
                // Compared to 6 decimal places, since the stored value can differ from 0.32 by
                // rounding.
                Assert.Equal(0.32, handel.GetAcquisitionValue(offset.AcquisitionTag), 6);

                // Checking the default again and pressing OK must remove the offset from Handel
                // rather than keep 0.32. The ref notFound flag of GetAcquisitionValue reports the
                // missing value.
                useDefault.Checked = true;
                ProgramHarness.Call(dialog, "cmdOK_Click", null, EventArgs.Empty);
                bool notFound = false;
                handel.GetAcquisitionValue(offset.AcquisitionTag, ref notFound);
                Assert.True(notFound);
                // OK closes the dialog and also disposes it.
                Assert.True(dialog.IsDisposed);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        /// <summary>
        /// Opens the Handel log with FileShare.ReadWrite so it can be read while the program still
        /// has it open for writing.
        /// </summary>
        private static string HandelLog()
        {
            using (var file = new FileStream(LogFileHelper.HandelLogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(file).ReadToEnd();
        }

        [Fact]
        public void UdxpPageAppliesUndoesAndSavesItsSets()
        {
            FMain form = ProgramHarness.Open("udxp.ini");
            string asked = null;
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                asked = dialog.Controls.OfType<Label>().First().Text;
                dialog.DialogResult = DialogResult.Yes;
                return true;
            });
            try
            {
                var handel = HandelWrap.GetHandel();
                var page = ProgramHarness.Field<ConfigPage>(form, "_PageAcquisition");
                Func<string, AcquisitionInput> input = name => ProgramHarness.Find<AcquisitionInput>(page, name);
                Func<string, Button> button = name => ProgramHarness.Find<Button>(page, name);
                Func<string, ComboBox> combo = name => input(name).Controls.OfType<ComboBox>().Single();
                Assert.True(ProgramHarness.Find<GroupBox>(page, "groupBoxFippi").Visible);
                // The udxp sample offers three fippi choices and five parameter sets.
                Assert.Equal(3, combo("acqFippi").Items.Count);
                Assert.Equal(5, combo("acqParset").Items.Count);

                // A parset chosen is set at once, with its peaking time.
                combo("acqParset").SelectedIndex = 3;
                Assert.Equal(3, handel.GetAcquisitionValue("parset"));
                // The peaking time set with the parset is the number that the parset combo shows
                // as its text, compared to 6 decimal places.
                Assert.Equal(double.Parse(combo("acqParset").Text), handel.GetAcquisitionValue("peaking_time"), 6);

                // General set: apply, undo, save; the eV per bin reaches the spectra.
                Type(input("acqMCABinWidth"), "20");
                button("cmdGensetApply").PerformClick();
                Assert.Equal(20, handel.GetAcquisitionValue("mca_bin_width"));
                // The eV per bin follows the bin width and dynamic range: width × range / 8000.
                // For example, 20 and 40000 give 100.
                Assert.Equal(input("acqMCABinWidth").AcquisitionValue * input("acqDynamicRange").AcquisitionValue / 8000, input("acqEvPerBin").AcquisitionValue);
                // The MCA page's bin width, read through its getter by name, is the eV per bin
                // divided by 1000; 100 eV gives 0.1.
                Assert.Equal(input("acqEvPerBin").AcquisitionValue / 1000, ProgramHarness.Call(ProgramHarness.Field<GraphPage>(form, "_PageMCA"), "get_BinWidth"));
                // The Undo button counts the applied changes it can undo. After one undo the count
                // goes and mca_bin_width is back to 10.
                Assert.Equal("Undo (1)", button("cmdGensetUndo").Text);
                button("cmdGensetUndo").PerformClick();
                Assert.Equal(10, handel.GetAcquisitionValue("mca_bin_width"));
                Assert.Equal("Undo", button("cmdGensetUndo").Text);
                button("cmdGensetSave").PerformClick();
                // Saving disables the Save button until the next change, and Handel logs the
                // genset save.
                Assert.False(button("cmdGensetSave").Enabled);
                Assert.Contains("save_genset 0 saved", HandelLog());

                // Parameter set values applied but not saved: leaving the set asks to save them.
                Type(input("acqTriggerThreshold"), "50");
                button("cmdParsetApply").PerformClick();
                Assert.Equal(50, handel.GetAcquisitionValue("trigger_threshold"));
                // Changing parset with values applied but not saved raises the question. The Yes
                // answer saves parset 3 before parset 1 is selected.
                combo("acqParset").SelectedIndex = 1;
                Assert.Contains("parset values have not been saved", asked);
                Assert.Contains("save_parset 3 saved", HandelLog());
                Assert.Equal(1, handel.GetAcquisitionValue("parset"));
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
            }
        }

        /// <summary>
        /// udxp keeps polarity under the tag "polarity" and labels its button "Apply / Save"; the
        /// other boards use detector_polarity and "Apply".
        /// </summary>
        [Theory]
        [InlineData("xmap.ini", "detector_polarity", "Apply")]
        [InlineData("mercury.ini", "detector_polarity", "Apply")]
        [InlineData("dxpx10p.ini", "detector_polarity", "Apply")]
        [InlineData("stj.ini", "detector_polarity", "Apply")]
        [InlineData("udxp.ini", "polarity", "Apply / Save")]
        public void DetectorPageAppliesPreampValuesAndPolarity(string sample, string polarityTag, string applyText)
        {
            FMain form = ProgramHarness.Open(sample);
            try
            {
                var handel = HandelWrap.GetHandel();
                var page = ProgramHarness.Field<ConfigPage>(form, "_PageDetector");
                // Selects the tab that holds the page, whose parent is a TabPage, so the page is
                // the one shown.
                ProgramHarness.Find<TabControl>(form, "tabSS").SelectedTab = (TabPage)page.Parent;
                Func<string, AcquisitionInput> input = name => ProgramHarness.Find<AcquisitionInput>(page, name);
                var apply = ProgramHarness.Find<Button>(page, "cmdDetectorApply");
                Assert.Equal("reset", input("lblPreampType").Text);
                Assert.Equal("Reset Interval", input("acqPreampValue").AcquisitionName);
                Assert.Equal(applyText, apply.Text);

                var value = input("acqPreampValue");
                // Adds 2 to the preamp value, so both it and the polarity differ from their loaded
                // values.
                double changed = value.AcquisitionValue + 2;
                Type(value, changed.ToString());
                // The polarity is chosen by index, and Handel must then hold that index (0) as the
                // polarity value.
                input("acqPolarity").Controls.OfType<ComboBox>().Single().SelectedIndex = 0;
                Assert.True(apply.Enabled);
                apply.PerformClick();

                Assert.Equal(changed, handel.GetAcquisitionValue(value.AcquisitionTag));
                Assert.Equal(0, handel.GetAcquisitionValue(polarityTag));
                Assert.False(page.NeedApply);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        /// <summary>Clicks a grid cell as the mouse does.</summary>
        private static void Click(InputGrid grid, int row, int col)
        {
            ProgramHarness.Call(grid, "OnCellClicked", row, col, grid.TextMatrix(row, col));
        }

        [Fact]
        public void SystemPageSetsMasterActiveAndSkippedChannels()
        {
            FMain form = ProgramHarness.Open("xmap.ini");
            try
            {
                var handel = HandelWrap.GetHandel();
                var page = ProgramHarness.Field<ConfigPage>(form, "_PageSystem");
                ProgramHarness.Find<TabControl>(form, "tabSS").SelectedTab = (TabPage)page.Parent;
                var modules = ProgramHarness.Find<InputGrid>(page, "inputGridModules");
                var channels = ProgramHarness.Find<InputGrid>(page, "inputGridChannels");
                FrontPanelControl control;
                // The first module row shows the yes image in column 2.
                Assert.Equal(PageSystem.IMAGEKEY_YES, modules.TextMatrix(0, 2));
                Assert.Equal("5:13", modules.TextMatrix(0, 3));

                // Master: a front panel connection makes the first module master with that
                // connection; a click on the master clears it, a second sets it again.
                var connection = ProgramHarness.Find<AcquisitionInput>(page, "acqFrontPanelInput").Controls.OfType<ComboBox>().Single();
                // The combo index equals the FrontPanelControl value. Choosing Lbus makes module 0
                // master with that connection, marked yes in column 5.
                connection.SelectedIndex = (int)FrontPanelControl.Lbus;
                Assert.Equal(0, handel.FindMasterModule(out control));
                Assert.Equal(FrontPanelControl.Lbus, control);
                Assert.Equal(PageSystem.IMAGEKEY_YES, modules.TextMatrix(0, 5));
                Click(modules, 0, 5);
                Assert.Null(handel.FindMasterModule(out control));
                Click(modules, 0, 5);
                Assert.Equal(0, handel.FindMasterModule(out control));
                // Changing the connection while a master is set keeps module 0 as master and only
                // changes its connection to Gate.
                connection.SelectedIndex = (int)FrontPanelControl.Gate;
                Assert.Equal(0, handel.FindMasterModule(out control));
                Assert.Equal(FrontPanelControl.Gate, control);

                // Clicking column 3 of a channel row makes that channel the active one, and the
                // yes image moves off channel 0.
                Click(channels, 2, 3);
                Assert.Equal(2, handel.Channels.ActiveIndex);
                Assert.Equal(PageSystem.IMAGEKEY_YES, channels.TextMatrix(2, 3));
                Assert.NotEqual(PageSystem.IMAGEKEY_YES, channels.TextMatrix(0, 3));

                // Clicking column 4 skips channel 1; its status cell in column 5 turns red.
                Click(channels, 1, 4);
                Assert.True(handel.Channels.IsSkipped(1));
                Assert.Equal("Skipped", channels.TextMatrix(1, 4));
                Assert.Equal(Color.Red, channels.GetCellBackColor(1, 5));
                // During a run the channels that run show "Running" in yellow, while the skipped
                // channel stays red.
                ProgramHarness.Field<GraphPage>(form, "_PageMCA").Start();
                Assert.Equal("Running", channels.TextMatrix(0, 5));
                Assert.Equal(Color.Yellow, channels.GetCellBackColor(0, 5));
                Assert.Equal(Color.Red, channels.GetCellBackColor(1, 5));
                ProgramHarness.Field<GraphPage>(form, "_PageMCA").StopRun();
                // Stops the run and pumps for 800 ms, so the run's end is handled before skips are
                // cleared.
                ProgramHarness.Pump(800);

                // Skip None clears every skip. Channel 1 is then shown as "Ready" in lime.
                ProgramHarness.Find<Button>(page, "cmdSkipNone").PerformClick();
                Assert.False(handel.Channels.IsSkipped(1));
                Assert.Equal("Ready", channels.TextMatrix(1, 5));
                Assert.Equal(Color.Lime, channels.GetCellBackColor(1, 5));
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void StjAuxiliaryPageSwitchesTheAnalogModuleAndWritesPulserAndPmtSettings()
        {
            FMain form = ProgramHarness.Open("stj.ini");
            try
            {
                var handel = HandelWrap.GetHandel();
                var page = ProgramHarness.Field<ConfigPage>(form, "_PageStjAuxiliary");
                ProgramHarness.Find<TabControl>(form, "tabSS").SelectedTab = (TabPage)page.Parent;
                Func<string, Control> find = name => ProgramHarness.Find<Control>(page, name);
                // The stj sample reports analog module 1, and the page shows the STJ pulser group
                // rather than the PMT dynode master group.
                Assert.Equal("Revision: 0x21", find("labelAnalogModuleRevision").Text);
                Assert.Equal(1, ((AcquisitionInput)find("acqAnalogModule")).AcquisitionValue);
                Assert.True(find("groupBoxStjPulser").Visible);
                Assert.False(find("groupBoxPmtDynodeMaster").Visible);

                // The enable button shows the action it will take. Pressing "Disable" writes
                // AMCTRL 0 and relabels the button "Enable".
                Assert.Equal("Disable", find("buttonEnableAnalog").Text);
                ((Button)find("buttonEnableAnalog")).PerformClick();
                Assert.Equal(0, handel.GetParameter("AMCTRL"));
                Assert.Equal("Enable", find("buttonEnableAnalog").Text);
                ((Button)find("buttonEnableRelay")).PerformClick();
                Assert.Equal(1, handel.GetParameter("AMRELAY"));

                Type((AcquisitionInput)find("acqPulseRate"), "250");
                ((Button)find("cmdApplyPulserSettings")).PerformClick();
                // The pulser settings reach the channel as the PULSERATE parameter.
                Assert.Equal(250, handel.GetParameter("PULSERATE"));
                // Apply with nothing changed leaves the button usable; with Apply to All every channel takes the value.
                ((Button)find("cmdApplyPulserSettings")).PerformClick();
                Assert.True(find("cmdApplyPulserSettings").Enabled);
                // With ApplyToAll set, the last channel also takes 300. The flag is cleared right
                // after, so the later steps write to one channel only.
                handel.ApplyToAll = true;
                Type((AcquisitionInput)find("acqPulseRate"), "300");
                ((Button)find("cmdApplyPulserSettings")).PerformClick();
                handel.ApplyToAll = false;
                Assert.Equal(300, handel.GetParameter(handel.Channels.Count - 1, "PULSERATE"));

                // A PMT trigger module shows its dynode master settings, written to the module.
                // (The firmware's code variant holds for the whole module.)
                handel.ApplyToAll = handel.ApplyToModule = true;
                handel.SetParameter("CODEVAR", (long)HandelStj.CodeVar.PMTTrigger);
                handel.ApplyToAll = handel.ApplyToModule = false;
                // The page is initialized again, so it reads the new code variant and switches to
                // the PMT groups.
                page.InitializeAfterConnection();
                Assert.False(find("groupBoxStjPulser").Visible);
                Assert.True(find("groupBoxPmtDynodeMaster").Visible);
                // In this mode the anode trigger group is shown but disabled.
                Assert.False(find("groupBoxPmtAnodeTrigger").Enabled);
                Type((AcquisitionInput)find("acquisitionInputMultLen"), "0.4");
                ((Button)find("buttonDynodeMasterApply")).PerformClick();
                // The 0.4 typed reaches Handel as 20, so the input scales the shown value before
                // it is written.
                Assert.Equal(20, handel.GetAcquisitionValue("pmt_multiplicity_length"));
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }
    }
}
