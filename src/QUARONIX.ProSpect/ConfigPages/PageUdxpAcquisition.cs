/*
 * Acquisition settings page with two kinds of input. Three selectors (fippi, parset, genset) are
 * sent to the hardware as soon as they change. Two editable sets (parset and genset) wait for
 * their own Apply button and also have Undo and Save. InitHandelDependentUI loads each module's
 * fippi layout and preloads values, and UpdateFormData fills the controls from the hardware. A
 * selector change calls Apply, and the wrapper's AcquisitionValueUpdated event then reloads the
 * dependent panel and clears its undo history. Set edits go through ApplyChanges, which pushes an
 * undo snapshot, sends the values, and pops the snapshot again if a range check fails. Around
 * runs, RunStarted, RunStopped and CheckStatusAndEnableButton share each set button's Tag to
 * record and restore its enabled state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using QUARONIX.Components;
using QUARONIX.UI;

using QUARONIX.ProSpect.Helpers;

namespace QUARONIX.ProSpect.ConfigPages
{
    public class PageUdxpAcquisition : ConfigPage
    {
        /// <summary>
        /// Groups one editable set with its Apply, Undo and Save buttons. Name is both the
        /// acquisition tag and the save command suffix.
        /// </summary>
        private struct AcquisitionSet
        {
            /// <summary>
            /// The struct is passed by value to the page's helpers, but its Button fields are
            /// references, so a change made through a copy reaches the page's own buttons.
            /// </summary>
            public Button Apply;
            public Button Save;
            public Button Undo;
            public AcqControlsUndo AcqControls;

            public string Name;

            /// <summary>
            /// The control list starts empty; InitAcquisitionControls fills it after construction.
            /// </summary>
            public AcquisitionSet(string name, Button apply, Button undo, Button save)
            {
                AcqControls = new AcqControlsUndo();
                Name = name;
                Apply = apply;
                Save = save;
                Undo = undo;
            }

            /// <summary>
            /// Called when the selected set switches, before its controls are reloaded, so no
            /// button acts on the previous set.
            /// </summary>
            public void DisableButtons()
            {
                Apply.Enabled = false;
                Save.Enabled = false;
                Undo.Enabled = false;
            }

            /// <summary>
            /// Empties the undo history, then refreshes the Undo button, which goes back to
            /// disabled with the plain caption "Undo".
            /// </summary>
            public void ClearUndo()
            {
                AcqControls.ClearChanged(false);
                AcqControls.ClearUndoStack();
                CheckUndoStatus();                
            }

            /// <summary>
            /// The caption shows the stack depth, e.g. "Undo (3)".
            /// </summary>
            public void CheckUndoStatus()
            {
                Undo.Enabled = !AcqControls.UndoStackIsEmpty;
                Undo.Text = Undo.Enabled ? string.Format("Undo ({0})", AcqControls.UndoStackCount) : "Undo";                
            }
        }

        /// <summary>
        /// One module's fippi layout: the fippi count, one "low - high" range string per fippi, and
        /// one array of peaking times per fippi. LoadFippiSetting fills it.
        /// </summary>
        class FippSetting 
        {
            public Int32 NumberFippis;
            public List<string> PeakingTimeRange;
            public List<double[]> PeakingTimes;
        }

        /// <summary>
        /// Null until the window is first opened, and disposed once it closes; every use checks
        /// both cases.
        /// </summary>
        FEditFilterParam _FEditFilterParam;
        FProspectOptions _options;

        /// <summary>
        /// The fippi, parset and genset selectors. They have no undo stack; any change is applied
        /// at once through _acqControlImmediateApply_AcqInputUpdated.
        /// </summary>
        AcquisitionControls _acqControlImmediateApply;
        AcquisitionSet _acqControlGenset;
        AcquisitionSet _acqControlParset;
        
        /// <summary>
        /// One entry per module, appended in DoEachModule order and read by CurrentFippi through
        /// ActiveModuleIndex.
        /// </summary>
        List<FippSetting> _fippiSettings;

        /// <summary>
        /// The six Apply, Undo and Save buttons of both sets. RunStarted and RunStopped record and
        /// restore their enabled state.
        /// </summary>
        ArrayList _settingButtons = new ArrayList();

        private IContainer components;

        #region Constructor/Dispose
        
        /// <summary>
        /// InitializeComponent must run first, because InitAcquisitionControls configures the
        /// controls it creates. The four wrapper handlers subscribed here are removed again in
        /// Dispose.
        /// </summary>
        public PageUdxpAcquisition( HandelWrap handelWrapRef, FProspectOptions options)
            : base(handelWrapRef)
        {
            this.InitializeComponent();
            InitAcquisitionControls();

            handelWrapRef.GainCalibrated += _Handel_GainCalibrated;
            handelWrapRef.AcquisitionValueUpdated += _Handel_AcquisitionValueUpdated;
            handelWrapRef.RunStarted += _Handel_RunStarted;
            handelWrapRef.RunStopped += _Handel_RunStopped;
            
            _options = options;

            PageName = "Acquisition";
        }

        /// <summary>
        /// The handlers subscribed in the constructor are removed here so the shared wrapper no
        /// longer references this page.
        /// </summary>
        protected override void Dispose(bool disposing)
        { 
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing && _Handel != null)
            {
                _Handel.GainCalibrated -= _Handel_GainCalibrated;
                _Handel.AcquisitionValueUpdated -= _Handel_AcquisitionValueUpdated;
                _Handel.RunStarted -= _Handel_RunStarted;
                _Handel.RunStopped -= _Handel_RunStopped;

            }

            if (disposing && _FEditFilterParam != null)
            {
                _FEditFilterParam.Dispose();
            }

            // The selector handler was subscribed in InitAcquisitionControls; it is unsubscribed
            // here together with the wrapper handlers.
            if (disposing && _acqControlImmediateApply != null)
            {
                _acqControlImmediateApply.AcqInputUpdated -= _acqControlImmediateApply_AcqInputUpdated;
            }

            base.Dispose(disposing);
        }

        #endregion Constructor/Dispose

        /// <summary>
        /// Sets ranges and combo items, builds the genset and parset sets from their panels, and
        /// wires Enter to Apply and edits to the button states.
        /// </summary>
        private void InitAcquisitionControls()
        {
            acqBaselineAverage.AcquisitionComboBoxItems = "1,2,4,8,16,32,64,128,256,512,1024".Split(',');
            acqMCABinWidth.AcquisitionUdMin = 1M;
            acqMCABinWidth.AcquisitionUdMax = 255M;
            // Items are shown in units of the scale factor. With factor 1000, the item "20"
            // corresponds to the value 20000 set just below.
            acqDynamicRange.AcquisitionComboBoxItems = "20,40,80,160,320,640,1280,2560,5120,10240".Split(',');
            acqDynamicRange.AcquisitionScaleFactor = 1000;
            acqDynamicRange.AcquisitionValue = 20000;
            acqBaseGain.AcquisitionUdInc = 0.001M;
            acqBaseGain.AcquisitionUdMin = 1M;
            acqBaseGain.AcquisitionUdMax = 100M;
            // The parset value is the index of the selected peaking time, not the peaking time
            // itself.
            acqParset.ComboBoxUseIndex = true;

            acqGainTrim.AcquisitionUdInc = 0.001M;
            acqGainTrim.AcquisitionUdMin = 0.5M;
            acqGainTrim.AcquisitionUdMax = 2M;

            acqNumberBins.AcquisitionComboBoxItems = "256,512,1024,2048,4096,8192".Split(',');

            _acqControlGenset = new AcquisitionSet("genset", cmdGensetApply, cmdGensetUndo, cmdGensetSave);
            _acqControlGenset.AcqControls.AddAllAcquisitionControls(panelGenset);
            // The dynamic range sits directly on groupBoxGenset, outside panelGenset, so it would
            // be missed by AddAllAcquisitionControls.
            _acqControlGenset.AcqControls.Add(acqDynamicRange); // Add control on groupBoxGenset too

            // Enter in any genset input acts as a click on the genset Apply button.
            _acqControlGenset.AcqControls.AcqInputPressedEnter += (_, __) => {
                cmdGensetApply_Click(this, new EventArgs());
            };

            // An edit enables Undo, to revert the edit, and Apply. While not Ready,
            // CheckStatusAndEnableButton only adjusts the state recorded for after the run.
            _acqControlGenset.AcqControls.AcqInputUpdated += (_, __) => {
                CheckStatusAndEnableButton(cmdGensetUndo);
                CheckStatusAndEnableButton(cmdGensetApply);
            };

            _acqControlParset = new AcquisitionSet("parset", cmdParsetApply, cmdParsetUndo, cmdParsetSave);
            _acqControlParset.AcqControls.AddAllAcquisitionControls(panelParset);

            _acqControlParset.AcqControls.AcqInputPressedEnter += (_, __) => {
                cmdParsetApply_Click(this, new EventArgs());
            };

            // Same wiring as the genset set, for the parset buttons.
            _acqControlParset.AcqControls.AcqInputUpdated += (_, __) => {
                CheckStatusAndEnableButton(cmdParsetUndo);
                CheckStatusAndEnableButton(cmdParsetApply);
            };

            // The selectors go into a plain AcquisitionControls without undo, so they are not part
            // of either set's Apply, Undo or Save cycle.
            _acqControlImmediateApply = new AcquisitionControls();
            _acqControlImmediateApply.Add(acqFippi);
            _acqControlImmediateApply.Add(acqParset);
            _acqControlImmediateApply.Add(acqGenset);
            _acqControlImmediateApply.AcqInputUpdated += _acqControlImmediateApply_AcqInputUpdated;                       
        }

        /// <summary>
        /// A non-numeric stored value is ignored, keeping the default of 20000.
        /// </summary>
        public override void OptionsGet(string formName)
        {
            string retVal = string.Empty;            

            retVal = SysUtilities.RegStrRead(formName, "acqDynamicRange.AcquisitionValue");
            if (SysUtilities.IsNumeric(retVal))
            {
                // The stored range changes the eV-per-bin value, so it is recomputed and announced
                // right away.
                acqDynamicRange.AcquisitionValue = double.Parse(retVal);
                UpdateEvPerBin();
            }
        }

        public override void OptionsSave(string formName)
        {            
            // Stored as text so OptionsGet can read it back and check it with IsNumeric.
            SysUtilities.RegStrWrite(formName, "acqDynamicRange.AcquisitionValue", acqDynamicRange.AcquisitionValue.ToString());
        }

        #region Handel Management ///////////////////////////////////////////

        /// <summary>
        /// PreloadFippiSettings fills _fippiSettings, which CurrentFippi needs in
        /// UpdateFippiControls. A HandelException is reported, and the base initialisation still
        /// runs.
        /// </summary>
        protected override void InitHandelDependentUI()
        {
            try
            {
                PreloadFippiSettings();
                PreloadAcquisitionValues();
            }
            catch (HandelException ex)
            {
                this.OnHandelException(ex);
            }

            base.InitHandelDependentUI();
        }

        protected override void UpdateFormData(bool refreshHiddenInputs)
        {
            try
            {
                // Runs first because it sets the combo items of the fippi and genset selectors
                // whose values the next line loads.
                UpdateFippiControls();
                UpdateAcqControls(true, _acqControlImmediateApply);
                UpdateAcqControls(true, _AcquisitionControls);
            }
            catch (HandelException ex)
            {
                this.OnHandelException(ex);
            }
        }

        #endregion Handel Management

        #region Apply ///////////////////////////////////////////////////////

        /// <summary>
        /// Applies pending changes. If an immediately applied selector (fippi, parset or genset)
        /// changed, only those are sent, and the parset and genset edit panels are left alone.
        /// Otherwise the parset and genset panels are applied, each pushing an undo entry.
        /// </summary>
        public override void Apply()
        {
            if (!_acqControlImmediateApply.IsModified)
            {
                ApplyChanges(_acqControlParset, true);
                ApplyChanges(_acqControlGenset, true);
            }
            else
            {
                try
                {
                    // Each changed selector is disabled while it is applied, so it can't raise a
                    // second change mid-apply. Before a parset or genset switch, the user may be
                    // prompted to save the set being left.
                    foreach (var v in _acqControlImmediateApply.UpdatedAcqControls)
                    {
                        if (v.AcquisitionTag == _acqControlParset.Name)
                        {
                            CheckAcquisitionSetSave(_acqControlParset);
                        }
                        else if (v.AcquisitionTag == _acqControlGenset.Name)
                        {
                            CheckAcquisitionSetSave(_acqControlGenset);
                        }

                        v.Enabled = false;

                        ApplyAcquisitionChanges(v);
                    }

                    // After a selector switch, an open filter parameter window is refreshed with
                    // the new values.
                    UpdateFilterParamData();
                }
                finally
                {
                    // The finally re-enables every changed selector and clears the change flags,
                    // even if an apply throws.
                    foreach (var v in _acqControlImmediateApply.UpdatedAcqControls)
                    {
                        v.Enabled = true;
                    }

                    _acqControlImmediateApply.ClearChanged(true);                    
                }
            }
        }

        /// <summary>
        /// True while any set or selector has unapplied changes.
        /// </summary>
        public override bool NeedApply
        {
            get { return _acqControlParset.AcqControls.IsModified || _acqControlGenset.AcqControls.IsModified || _acqControlImmediateApply.IsModified; }
        }

        #endregion Apply

        #region Control Lists and Export ////////////////////////////////////

        protected override void InitControlDisableList()
        {
            _ControlsDisableOnDisconnect.Add(btnFiltersEditParameters);
            _ControlsDisableOnRunning.Add(btnFiltersEditParameters);

            _settingButtons.Add(cmdGensetApply);
            _settingButtons.Add(cmdParsetApply);
            _settingButtons.Add(cmdGensetUndo);
            _settingButtons.Add(cmdParsetUndo);
            _settingButtons.Add(cmdGensetSave);
            _settingButtons.Add(cmdParsetSave);
        }

        /// <summary>
        /// Lines are "name = text", in this order: the immediately applied selectors, then the
        /// genset, then the parset.
        /// </summary>
        public override string ExportAcquisitionValues()
        {
            StringBuilder export = new StringBuilder();
            // Example line: "Genset = 2" followed by CR LF.
            string lineFormat = "{0} = {1}\r\n";

            foreach (AcquisitionInput input in _acqControlImmediateApply)
            {
                export.AppendFormat(lineFormat, input.AcquisitionName, input.Text);
            }

            foreach (AcquisitionInput input in _acqControlGenset.AcqControls)
            {
                export.AppendFormat(lineFormat, input.AcquisitionName, input.Text);
            }

            foreach (AcquisitionInput input in _acqControlParset.AcqControls)
            {
                export.AppendFormat(lineFormat, input.AcquisitionName, input.Text);
            }

            return export.ToString();
        }

        #endregion Control Lists and Export

        #region Control Updates /////////////////////////////////////////////

        /// <summary>
        /// Asks only when Save is enabled, meaning the set has unsaved changes. The prompt can be
        /// suppressed through the option key.
        /// </summary>
        private void CheckAcquisitionSetSave(AcquisitionSet aset)
        {
            if (aset.Save.Enabled)
            {
                string msg = "The current " + aset.Name + " values have not been saved. Do you want to save them before changing " + aset.Name + "?";

                if (_options.Prompt("OPT_SaveSettingsBeforeSwitch", msg))
                {
                    SaveSet(aset);
                }
            }
        }

        /// <summary>
        /// Sends every changed control of the set to the hardware. It does nothing when no control
        /// changed. It proceeds only when the hardware is Ready, so not during a run; otherwise
        /// it raises the during-run notice and returns without touching the undo stack.
        /// </summary>
        void ApplyChanges(AcquisitionSet set, bool saveUndo)
        {
            // With no changed control, the call leaves the undo stack and the buttons untouched.
            if (set.AcqControls.UpdatedAcqControls.Count == 0)
            {
                return;
            }
            
            if (!_Handel.Ready)
            {
                this.OnAcqInputPressedEnterDuringRun(new EventArgs());
                return;
            }

            // The undo snapshot is pushed before any value is sent, so Undo can return to the
            // values in effect before this apply.
            if (saveUndo)
            {
                set.AcqControls.SaveUndo();
                set.CheckUndoStatus();                
            }

            try
            {                
                bool rangeCheckSuccesful = true;

                // With &= every changed control is still applied after one fails its range check;
                // the result only records whether all passed.
                foreach (var v in set.AcqControls.UpdatedAcqControls)
                {
                    rangeCheckSuccesful &= ApplyAcquisitionChanges(v);
                }

                // If any range check failed, the snapshot just pushed is popped again. This
                // happens only when one was pushed (saveUndo), so an Undo replay never pops a
                // second entry.
                if (!rangeCheckSuccesful & saveUndo)
                {
                    set.AcqControls.Undo();
                    set.CheckUndoStatus();
                }

                // Flags are cleared even after a failed range check, so NeedApply no longer counts
                // this set. If an apply throws, this line is skipped and the set stays modified.
                set.AcqControls.ClearChanged(true);                
            }
            catch (HandelException ex)
            {
                this.OnHandelException(ex);
            }
            finally
            {                
                // Save becomes available after an apply even when it threw, because the hardware
                // may hold values that differ from the stored set. Apply stays off until the next
                // edit.
                CheckStatusAndEnableButton(set.Save);
                set.Apply.Enabled = false;
            }
        }

        /// <summary>
        /// The values are requested only so they get loaded; the results are discarded.
        /// </summary>
        void PreloadAcquisitionValues()
        {
            bool notFound = false;

            _Handel.Channels.DoEachModule(channel =>
            {
                foreach (string item in _Handel.Board.PreloadAcquisitionValueNames)
                {
                    _Handel.GetAcquisitionValue(channel, item, ref notFound); // Call only for loading
                }
            });
        }

        /// <summary>
        /// Settings are appended in DoEachModule order, and CurrentFippi indexes them by
        /// ActiveModuleIndex, so both must follow the same module order.
        /// </summary>
        void PreloadFippiSettings()
        {
            int numberChannels = _Handel.Channels.NumberModules;
            
            // The argument only sets the capacity. The list starts empty, grows by one per module
            // in LoadFippiSetting, and each call replaces the previous list.
            _fippiSettings = new List<FippSetting>(numberChannels);

            _Handel.Channels.DoEachModule(channel => 
            {
               LoadFippiSetting(channel);
            });
        }

        /// <summary>
        /// Reads the fippi layout of one channel. The ranges come as numberFippi pairs, e.g. 2
        /// fippis → 4 doubles, formatted as "low - high". The peaking times come as one flat array
        /// of numberFippi × numberPtPerFippi values. It is split into one array per fippi; with 5
        /// per fippi, fippi 1 gets indices 5 to 9. A count of 0 leaves both lists empty.
        /// </summary>
        void LoadFippiSetting(int channel)
        {
            FippSetting fippSetting = new FippSetting();

            UInt16 numberFippi = 0;
            // The fippi count is read first because it sizes both arrays below.
            _Handel.BoardOperation(channel, "get_number_of_fippis", ref numberFippi);

            fippSetting.NumberFippis = numberFippi;

            fippSetting.PeakingTimes = new List<double[]>(numberFippi);

            double[] peakingTimeRange = new double[numberFippi * 2];
            _Handel.BoardOperation(channel, "get_peaking_time_ranges", peakingTimeRange);

            fippSetting.PeakingTimeRange = new List<string>();

            for (int i = 0; i < numberFippi; i++)
            {
                fippSetting.PeakingTimeRange.Add(string.Format("{0} - {1}", peakingTimeRange[i * 2], peakingTimeRange[i * 2 + 1]));
            }

            UInt16 numberPtPerFippi = 0;
            _Handel.BoardOperation(channel, "get_number_pt_per_fippi", ref numberPtPerFippi);

            // With 2 fippis and 5 peaking times per fippi, the board fills 10 doubles.
            double[] peakingTimes = new double[numberPtPerFippi * numberFippi];
            _Handel.BoardOperation(channel, "get_peaking_times", peakingTimes);

            for (int i = 0; i < numberFippi; i++)
            {
                double[] tmp = new double[numberPtPerFippi];
                Array.Copy(peakingTimes, i * numberPtPerFippi, tmp, 0, numberPtPerFippi);
                fippSetting.PeakingTimes.Add(tmp);
            }

            // Appended last, so the index follows the order in which modules are visited.
            _fippiSettings.Add(fippSetting);
        }

        /// <summary>
        /// Valid only after PreloadFippiSettings has run, because the list field is null until
        /// then.
        /// </summary>
        FippSetting CurrentFippi 
        {
            get { return _fippiSettings[_Handel.Channels.ActiveModuleIndex]; }
        }

        /// <summary>
        /// With a single fippi there is nothing to choose, so the fippi group is hidden.
        /// </summary>
        void UpdateFippiControls()
        {
            if (CurrentFippi.NumberFippis == 1)
            {
                acquisitionInputClockSpeed.Enabled = false;
                groupBoxFippi.Visible = false;
            }
            else
            {
                acquisitionInputClockSpeed.Enabled = true;
                groupBoxFippi.Visible = true;
            }

            acqFippi.AcquisitionComboBoxItems = CurrentFippi.PeakingTimeRange.ToArray();
            // The genset choices are fixed at five, from 0 to 4.
            acqGenset.AcquisitionComboBoxItems = "0,1,2,3,4".Split(',');
        }

        /// <summary>
        /// The peaking-time choices for parset are taken from the selected fippi, whose value is
        /// used as the list index. They are formatted with 2 to 3 decimals.
        /// </summary>
        void UpdateFippi(double fippi)
        {
            int decimation = _Handel.GetParameter("DECIMATION");
            // The group box Tag is the title prefix; with Tag "Fippi " and decimation 2 the title
            // becomes "Fippi (DECIMATION: 2)".
            groupBoxFippi.Text = groupBoxFippi.Tag + string.Format("(DECIMATION: {0})", decimation);

            UpdateAcqVal(acquisitionInputClockSpeed);

            // The cast truncates the selector value to a list index. Values are formatted with
            // "0.00#", so 0.5 shows as "0.50" and 0.1234 as "0.123".
            acqParset.AcquisitionComboBoxItems = (from pt in CurrentFippi.PeakingTimes[(int)fippi] select pt.ToString("0.00#")).ToArray();
        }

        /// <summary>
        /// Switching parset discards its undo history, since snapshots belong to the previous
        /// parameter set.
        /// </summary>
        void UpdateParset(double parset)
        {
            // With Tag "Parameter Set " and parset 3, the title becomes "Parameter Set (PARSET:
            // 3)".
            groupBoxParset.Text = (string)groupBoxParset.Tag + string.Format("(PARSET: {0})", parset);

            _acqControlParset.DisableButtons();
            _acqControlParset.ClearUndo();

            // Reloads the parset panel from the newly selected parameter set.
            UpdateAcqControls(true, _acqControlParset.AcqControls);
        }

        /// <summary>
        /// eV per bin = bin width × dynamic range / 8000. For example, width 1 at 20000 gives 2.5,
        /// and width 2 at 40000 gives 10.
        /// </summary>
        void UpdateEvPerBin()
        {            
            acqEvPerBin.AcquisitionValue = (acqMCABinWidth.AcquisitionValue * acqDynamicRange.AcquisitionValue) / 8000;
            this.OnEvPerBinUpdated(new HandelAcqValEventArgs(acqEvPerBin.AcquisitionName, acqEvPerBin.AcquisitionValue, false));
        }

        /// <summary>
        /// A genset change reloads the genset controls and resets the parset undo history too,
        /// because the parset panel holds values that depend on the genset. The parset controls are
        /// reloaded with false.
        /// </summary>
        void UpdateGensetValues(double genset)
        {
            groupBoxGenset.Text = (string)groupBoxGenset.Tag + string.Format("(GENSET: {0})", genset);
            // The box of parset values that depend on the genset is labelled with it too, e.g.
            // "(Genset 2)".
            groupBoxGensetDependent.Text = string.Format("(Genset {0})", genset);

            _acqControlGenset.DisableButtons();
            _acqControlGenset.ClearUndo();

            UpdateAcqControls(true, _acqControlGenset.AcqControls);

            _acqControlParset.DisableButtons();
            _acqControlParset.ClearUndo();

            UpdateAcqControls(false, _acqControlParset.AcqControls);
        }

        #endregion Control Updates

        #region Handel Events ///////////////////////////////////////////////

        /// <summary>
        /// After a parset or genset is actually set on the hardware (IsSet), the board's preload
        /// values are read again for every module.
        /// </summary>
        private void _Handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
        {
            // Dispatches on the value's name; any other name is ignored.
            if(e.AcquisitionName == "fippi")
            {
                UpdateFippi(e.AcquisitionValue);
            }
            else if(e.AcquisitionName == "parset")
            {
                UpdateParset(e.AcquisitionValue);

                if (e.IsSet)
                {
                    PreloadAcquisitionValues();
                }
            }
            else if (e.AcquisitionName == "genset")
            {
                UpdateGensetValues(e.AcquisitionValue);

                if (e.IsSet)
                {
                    PreloadAcquisitionValues();
                }
            }
            else if (e.AcquisitionName == "mca_bin_width")
            {
                // Mirrors the hardware's bin width into the control before recomputing eV per bin
                // from it.
                acqMCABinWidth.AcquisitionValue = e.AcquisitionValue;
                UpdateEvPerBin();
            }
        }        

        /// <summary>
        /// Only one filter parameter window exists at a time; a second click restores and raises
        /// it.
        /// </summary>
        private void btnFiltersEditParameters_Click(object sender, EventArgs e)
        {
            // Does nothing unless the hardware is Ready.
            if (!_Handel.Ready) { return; }

            if (_FEditFilterParam == null || _FEditFilterParam.IsDisposed)
            {
                _FEditFilterParam = new FEditFilterParam(_Handel);

                _FEditFilterParam.Updated += _FEditFilterParam_Updated;
                // When the window closes, focus returns to the form that hosts this page.
                _FEditFilterParam.FormClosed += (_, __) => { this.ParentForm.Activate(); };

                _FEditFilterParam.Icon = this.ParentForm.Icon;
                _FEditFilterParam.Show();
            }
            else
            {
                if (_FEditFilterParam.WindowState == FormWindowState.Minimized)
                {
                    _FEditFilterParam.WindowState = FormWindowState.Normal;
                }

                _FEditFilterParam.BringToFront();
            }
        }

        /// <summary>
        /// Filter edits change parset-owned values, so Save of the parset becomes available even if
        /// reloading the controls fails.
        /// </summary>
        private void _FEditFilterParam_Updated(object sender, EventArgs e)
        {
            try
            {                
                UpdateAcqControls(false, _acqControlImmediateApply);
                UpdateAcqControls(false, _AcquisitionControls);
            }
            catch (HandelException ex)
            {
                this.OnHandelException(ex);
            }
            finally
            {
                this.OnAcquisitionChangesApplied();
                _acqControlParset.Save.Enabled = true;
            }
        }

        /// <summary>
        /// Pushes current values into the open filter window. Does nothing if the window was never
        /// opened or has been closed.
        /// </summary>
        void UpdateFilterParamData()
        {
            if (_FEditFilterParam == null || _FEditFilterParam.IsDisposed)
                return;

            _FEditFilterParam.UpdateFilterParameter();
        }

        /// <summary>
        /// Base gain belongs to the genset and ADC trim to the parset, so calibration enables the
        /// matching Save.
        /// </summary>
        void _Handel_GainCalibrated(object sender, HandelGainCalibratedEventArgs e)
        {
            switch (e.CalibrateType)
            {
                case GainCalibration.AnalogGain:
                    UpdateAcqVal(acqBaseGain);
                    _acqControlGenset.Save.Enabled = true;
                    break;

                case GainCalibration.GainTrim:
                    UpdateAcqVal(acqGainTrim);
                    _acqControlParset.Save.Enabled = true;
                    break;
            }

            // Raised after every calibration, including types that match neither case.
            this.OnAcquisitionChangesApplied();
        }

        // disable buttons while scan is running
        void _Handel_RunStopped(object sender, EventArgs e)
        {
            foreach (Button b in _settingButtons)
            {
                // Restores each button to the state recorded when the run started. With no record
                // it is enabled; a record of "False" keeps it disabled. The record is then
                // cleared.
                b.Enabled = b.Tag == null ? true : (string)b.Tag != false.ToString() ? true : false;
                b.Tag = null;
            }
        }

        void _Handel_RunStarted(object sender, EventArgs e)
        {            
            foreach (Button b in _settingButtons)
            {
                // Records the enabled state as text in Tag so RunStopped can restore it; Tag is
                // used for nothing else on these buttons.
                b.Tag = b.Enabled.ToString();
                // Buttons stay disabled for the whole run; CheckStatusAndEnableButton only enables
                // them when the hardware is Ready.
                b.Enabled = false;
            }            
        }

        /// <summary>
        /// Selector changes apply at once; if the hardware isn't ready, the change is reported
        /// instead of applied.
        /// </summary>
        private void _acqControlImmediateApply_AcqInputUpdated(object sender, EventArgs e)
        {
            if (!_Handel.Ready)
            {
                this.OnAcqInputPressedEnterDuringRun(e);
            }
            else
            {
                // IsModified is set at this point, so Apply takes its selector branch and leaves
                // the edit panels alone.
                Apply();
            }
        }
        #endregion Handel Events

        #region Saving and Undoing //////////////////////////////////////////
        /// <summary>
        /// Also reached by pressing Enter in a genset input.
        /// </summary>
        private void cmdGensetApply_Click(object sender, EventArgs e)
        {
            ApplySet(_acqControlGenset);
        }

        private void cmdGensetSave_Click(object sender, EventArgs e)
        {
            SaveSet(_acqControlGenset);
        }

        private void cmdGensetUndo_Click(object sender, EventArgs e)
        {
            UndoSet(_acqControlGenset);
        }

        private void cmdParsetApply_Click(object sender, EventArgs e)
        {
            ApplySet(_acqControlParset);
        }

        private void cmdParsetSave_Click(object sender, EventArgs e)
        {
            SaveSet(_acqControlParset);
        }

        private void cmdParsetUndo_Click(object sender, EventArgs e)
        {
            UndoSet(_acqControlParset);
        }
        /// <summary>
        /// Unapplied edits are reverted first, without touching the hardware. Only when there are
        /// none is a snapshot popped and re-applied, with saveUndo false so the replay isn't pushed
        /// again.
        /// </summary>
        void UndoSet(AcquisitionSet set)
        {
            try
            {
                if(set.AcqControls.IsModified)
                {
                    // Reverts the displayed edits to the values last loaded or applied.
                    set.AcqControls.UndoModifications();
                }
                else if(!set.AcqControls.UndoStackIsEmpty)
                {
                    set.AcqControls.Undo();
                    ApplyChanges(set, false);

                    // Recomputed because the undone values may include the bin width.
                    UpdateEvPerBin();
                }
            }
            finally
            {
                // Refreshes the Undo caption count even if the replay threw.
                set.CheckUndoStatus();
            }
        }

        /// <summary>
        /// Apply is disabled and relabelled for the duration. ApplyChanges leaves it disabled, so
        /// the finally block restores only the caption.
        /// </summary>
        void ApplySet(AcquisitionSet set)
        {
            set.Apply.Enabled = false;
            set.Apply.Text = "Applying...";

            try
            {
                ApplyChanges(set, true);
                // The filter window and eV per bin follow the applied values.
                UpdateFilterParamData();
                UpdateEvPerBin();
            }
            finally
            {
                set.Apply.Text = "Apply";
            }            
        }

        /// <summary>
        /// Sends "save_genset" or "save_parset" with the currently selected set number, read back
        /// from the hardware and cast to UInt16.
        /// </summary>
        void SaveSet(AcquisitionSet set)
        {
            // Save stays disabled after saving until an apply, a filter edit or a calibration
            // enables it again.
            set.Save.Enabled = false;
            set.Save.Text = "Saving...";

            try
            {
                string cmd = "save_" + set.Name;
                // For the genset set with genset 2 selected, this sends "save_genset" with the
                // value 2.
                UInt16 val = (UInt16)_Handel.GetAcquisitionValue(set.Name);

                _Handel.BoardOperation(cmd, ref val);
            }
            finally
            {
                set.Save.Text = "Save";
            }
        }
        #endregion

        #region Helper for Handel State Management///////////////////////////
        /// <summary>
        /// When Ready, the button is enabled at once. When not Ready and no state is recorded in
        /// Tag, the button is left as it is.
        /// </summary>
        void CheckStatusAndEnableButton(Button cmd)
        {
            if (_Handel.Ready)
            {
                cmd.Enabled = true;
            }
            else if (cmd.Tag != null)
            {
                // During a run, clearing a stored "False" makes RunStopped enable this button,
                // because a null Tag means enabled there.
                if ((string)cmd.Tag == false.ToString())
                {
                    cmd.Tag = null; //Button should not to be enabled after the run
                }
            }            
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. The Tag strings of the three group boxes are the title prefixes that
        /// UpdateFippi, UpdateParset and UpdateGensetValues extend.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxFippi = new System.Windows.Forms.GroupBox();
            this.acquisitionInputClockSpeed = new QUARONIX.UI.AcquisitionInput();
            this.acqFippi = new QUARONIX.UI.AcquisitionInput();
            this.groupBoxParset = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdParsetSave = new System.Windows.Forms.Button();
            this.cmdParsetUndo = new System.Windows.Forms.Button();
            this.cmdParsetApply = new System.Windows.Forms.Button();
            this.panelParset = new System.Windows.Forms.Panel();
            this.groupBoxGensetDependent = new System.Windows.Forms.GroupBox();
            this.labelSepThresholds = new System.Windows.Forms.Label();
            this.labelThresholds = new System.Windows.Forms.Label();
            this.acqGainTrim = new QUARONIX.UI.AcquisitionInput();
            this.acqBaselineThreshold = new QUARONIX.UI.AcquisitionInput();
            this.acqEnergyThreshold = new QUARONIX.UI.AcquisitionInput();
            this.acqTriggerThreshold = new QUARONIX.UI.AcquisitionInput();
            this.btnFiltersEditParameters = new System.Windows.Forms.Button();
            this.acqBaselineAverage = new QUARONIX.UI.AcquisitionInput();
            this.acqParset = new QUARONIX.UI.AcquisitionInput();
            this.labelSepParset = new System.Windows.Forms.Label();
            this.groupBoxGenset = new System.Windows.Forms.GroupBox();
            this.labelSepGenset = new System.Windows.Forms.Label();
            this.acqGenset = new QUARONIX.UI.AcquisitionInput();
            this.panelGenset = new System.Windows.Forms.Panel();
            this.acqMCABinWidth = new QUARONIX.UI.AcquisitionInput();
            this.acqBaseGain = new QUARONIX.UI.AcquisitionInput();
            this.acqNumberBins = new QUARONIX.UI.AcquisitionInput();
            this.panelGensetCommands = new System.Windows.Forms.Panel();
            this.cmdGensetSave = new System.Windows.Forms.Button();
            this.cmdGensetUndo = new System.Windows.Forms.Button();
            this.cmdGensetApply = new System.Windows.Forms.Button();
            this.acqDynamicRange = new QUARONIX.UI.AcquisitionInput();
            this.acqEvPerBin = new QUARONIX.UI.AcquisitionInput();
            this.flowLayoutPanel2.SuspendLayout();
            this.groupBoxFippi.SuspendLayout();
            this.groupBoxParset.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelParset.SuspendLayout();
            this.groupBoxGensetDependent.SuspendLayout();
            this.groupBoxGenset.SuspendLayout();
            this.panelGenset.SuspendLayout();
            this.panelGensetCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel2.Controls.Add(this.groupBoxFippi);
            this.flowLayoutPanel2.Controls.Add(this.groupBoxParset);
            this.flowLayoutPanel2.Controls.Add(this.groupBoxGenset);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.MinimumSize = new System.Drawing.Size(0, 650);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(238, 910);
            this.flowLayoutPanel2.TabIndex = 16;
            // 
            // groupBoxFippi
            // 
            this.groupBoxFippi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFippi.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxFippi.Controls.Add(this.acquisitionInputClockSpeed);
            this.groupBoxFippi.Controls.Add(this.acqFippi);
            this.groupBoxFippi.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxFippi.Location = new System.Drawing.Point(3, 3);
            this.groupBoxFippi.Name = "groupBoxFippi";
            this.groupBoxFippi.Size = new System.Drawing.Size(232, 64);
            this.groupBoxFippi.TabIndex = 0;
            this.groupBoxFippi.TabStop = false;
            this.groupBoxFippi.Tag = "Fippi ";
            this.groupBoxFippi.Text = "Fippi";
            // 
            // acquisitionInputClockSpeed
            // 
            this.acquisitionInputClockSpeed.AcquisitionFormatString = "{0:0}";
            this.acquisitionInputClockSpeed.AcquisitionInputLeft = 110;
            this.acquisitionInputClockSpeed.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
            this.acquisitionInputClockSpeed.AcquisitionInputWidth = 80;
            this.acquisitionInputClockSpeed.AcquisitionName = "Clock Speed";
            this.acquisitionInputClockSpeed.AcquisitionTag = "clock_speed";
            this.acquisitionInputClockSpeed.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acquisitionInputClockSpeed.AutoSize = true;
            this.acquisitionInputClockSpeed.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acquisitionInputClockSpeed.BackColor = System.Drawing.Color.Transparent;
            this.acquisitionInputClockSpeed.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acquisitionInputClockSpeed.Location = new System.Drawing.Point(11, 49);
            this.acquisitionInputClockSpeed.Margin = new System.Windows.Forms.Padding(0);
            this.acquisitionInputClockSpeed.Name = "acquisitionInputClockSpeed";
            this.acquisitionInputClockSpeed.Size = new System.Drawing.Size(190, 14);
            this.acquisitionInputClockSpeed.TabIndex = 2;
            this.acquisitionInputClockSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.acquisitionInputClockSpeed.Visible = false;
            // 
            // acqFippi
            // 
            this.acqFippi.AcquisitionFormatString = "{0:0.000}";
            this.acqFippi.AcquisitionInputLeft = 110;
            this.acqFippi.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqFippi.AcquisitionInputWidth = 80;
            this.acqFippi.AcquisitionName = "Peaking Time Range";
            this.acqFippi.AcquisitionTag = "fippi";
            this.acqFippi.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqFippi.AutoSize = true;
            this.acqFippi.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqFippi.BackColor = System.Drawing.Color.Transparent;
            this.acqFippi.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqFippi.Location = new System.Drawing.Point(11, 25);
            this.acqFippi.Margin = new System.Windows.Forms.Padding(0);
            this.acqFippi.Name = "acqFippi";
            this.acqFippi.Size = new System.Drawing.Size(209, 22);
            this.acqFippi.TabIndex = 1;
            this.acqFippi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxParset
            // 
            this.groupBoxParset.Controls.Add(this.panel1);
            this.groupBoxParset.Controls.Add(this.panelParset);
            this.groupBoxParset.Controls.Add(this.acqParset);
            this.groupBoxParset.Controls.Add(this.labelSepParset);
            this.groupBoxParset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxParset.Location = new System.Drawing.Point(3, 80);
            this.groupBoxParset.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.groupBoxParset.Name = "groupBoxParset";
            this.groupBoxParset.Size = new System.Drawing.Size(232, 340);
            this.groupBoxParset.TabIndex = 1;
            this.groupBoxParset.TabStop = false;
            this.groupBoxParset.Tag = "Parameter Set ";
            this.groupBoxParset.Text = "Parameter Set";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdParsetSave);
            this.panel1.Controls.Add(this.cmdParsetUndo);
            this.panel1.Controls.Add(this.cmdParsetApply);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 293);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 44);
            this.panel1.TabIndex = 17;
            // 
            // cmdParsetSave
            // 
            this.cmdParsetSave.Enabled = false;
            this.cmdParsetSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdParsetSave.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdParsetSave.Location = new System.Drawing.Point(153, 8);
            this.cmdParsetSave.Name = "cmdParsetSave";
            this.cmdParsetSave.Size = new System.Drawing.Size(70, 32);
            this.cmdParsetSave.TabIndex = 7;
            this.cmdParsetSave.Text = "Save";
            this.cmdParsetSave.UseVisualStyleBackColor = true;
            this.cmdParsetSave.Click += new System.EventHandler(this.cmdParsetSave_Click);
            // 
            // cmdParsetUndo
            // 
            this.cmdParsetUndo.Enabled = false;
            this.cmdParsetUndo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdParsetUndo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdParsetUndo.Location = new System.Drawing.Point(79, 8);
            this.cmdParsetUndo.Name = "cmdParsetUndo";
            this.cmdParsetUndo.Size = new System.Drawing.Size(70, 32);
            this.cmdParsetUndo.TabIndex = 6;
            this.cmdParsetUndo.Text = "Undo";
            this.cmdParsetUndo.UseVisualStyleBackColor = true;
            this.cmdParsetUndo.Click += new System.EventHandler(this.cmdParsetUndo_Click);
            // 
            // cmdParsetApply
            // 
            this.cmdParsetApply.Enabled = false;
            this.cmdParsetApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdParsetApply.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdParsetApply.Location = new System.Drawing.Point(3, 8);
            this.cmdParsetApply.Name = "cmdParsetApply";
            this.cmdParsetApply.Size = new System.Drawing.Size(70, 32);
            this.cmdParsetApply.TabIndex = 5;
            this.cmdParsetApply.Text = "Apply";
            this.cmdParsetApply.UseVisualStyleBackColor = true;
            this.cmdParsetApply.Click += new System.EventHandler(this.cmdParsetApply_Click);
            // 
            // panelParset
            // 
            this.panelParset.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelParset.Controls.Add(this.groupBoxGensetDependent);
            this.panelParset.Controls.Add(this.btnFiltersEditParameters);
            this.panelParset.Controls.Add(this.acqBaselineAverage);
            this.panelParset.Location = new System.Drawing.Point(3, 56);
            this.panelParset.Name = "panelParset";
            this.panelParset.Size = new System.Drawing.Size(224, 239);
            this.panelParset.TabIndex = 2;
            // 
            // groupBoxGensetDependent
            // 
            this.groupBoxGensetDependent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxGensetDependent.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxGensetDependent.Controls.Add(this.labelSepThresholds);
            this.groupBoxGensetDependent.Controls.Add(this.labelThresholds);
            this.groupBoxGensetDependent.Controls.Add(this.acqGainTrim);
            this.groupBoxGensetDependent.Controls.Add(this.acqBaselineThreshold);
            this.groupBoxGensetDependent.Controls.Add(this.acqEnergyThreshold);
            this.groupBoxGensetDependent.Controls.Add(this.acqTriggerThreshold);
            this.groupBoxGensetDependent.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxGensetDependent.Location = new System.Drawing.Point(0, 83);
            this.groupBoxGensetDependent.Name = "groupBoxGensetDependent";
            this.groupBoxGensetDependent.Size = new System.Drawing.Size(224, 155);
            this.groupBoxGensetDependent.TabIndex = 0;
            this.groupBoxGensetDependent.TabStop = false;
            this.groupBoxGensetDependent.Text = "(Genset)";
            // 
            // labelSepThresholds
            // 
            this.labelSepThresholds.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSepThresholds.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSepThresholds.Location = new System.Drawing.Point(5, 70);
            this.labelSepThresholds.Name = "labelSepThresholds";
            this.labelSepThresholds.Size = new System.Drawing.Size(210, 2);
            this.labelSepThresholds.TabIndex = 18;
            // 
            // labelThresholds
            // 
            this.labelThresholds.AutoSize = true;
            this.labelThresholds.Location = new System.Drawing.Point(8, 52);
            this.labelThresholds.Name = "labelThresholds";
            this.labelThresholds.Size = new System.Drawing.Size(71, 14);
            this.labelThresholds.TabIndex = 12;
            this.labelThresholds.Text = "Thresholds";
            // 
            // acqGainTrim
            // 
            this.acqGainTrim.AcquisitionFormatString = "{0:0.000}";
            this.acqGainTrim.AcquisitionInputLeft = 140;
            this.acqGainTrim.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericUpDown;
            this.acqGainTrim.AcquisitionInputWidth = 60;
            this.acqGainTrim.AcquisitionName = "Fine Gain Trim (0.5-2.0)";
            this.acqGainTrim.AcquisitionTag = "gain_trim";
            this.acqGainTrim.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqGainTrim.AutoSize = true;
            this.acqGainTrim.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqGainTrim.BackColor = System.Drawing.Color.Transparent;
            this.acqGainTrim.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqGainTrim.Location = new System.Drawing.Point(8, 20);
            this.acqGainTrim.Margin = new System.Windows.Forms.Padding(0);
            this.acqGainTrim.Name = "acqGainTrim";
            this.acqGainTrim.Size = new System.Drawing.Size(203, 25);
            this.acqGainTrim.TabIndex = 11;
            this.acqGainTrim.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBaselineThreshold
            // 
            this.acqBaselineThreshold.AcquisitionFormatString = "{0:0}";
            this.acqBaselineThreshold.AcquisitionInputLeft = 140;
            this.acqBaselineThreshold.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqBaselineThreshold.AcquisitionInputWidth = 60;
            this.acqBaselineThreshold.AcquisitionName = "Baseline (0-4095)";
            this.acqBaselineThreshold.AcquisitionTag = "baseline_threshold";
            this.acqBaselineThreshold.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqBaselineThreshold.AutoSize = true;
            this.acqBaselineThreshold.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqBaselineThreshold.BackColor = System.Drawing.Color.Transparent;
            this.acqBaselineThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaselineThreshold.Location = new System.Drawing.Point(8, 102);
            this.acqBaselineThreshold.Margin = new System.Windows.Forms.Padding(0);
            this.acqBaselineThreshold.Name = "acqBaselineThreshold";
            this.acqBaselineThreshold.Size = new System.Drawing.Size(200, 20);
            this.acqBaselineThreshold.TabIndex = 8;
            this.acqBaselineThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqEnergyThreshold
            // 
            this.acqEnergyThreshold.AcquisitionFormatString = "{0:0}";
            this.acqEnergyThreshold.AcquisitionInputLeft = 140;
            this.acqEnergyThreshold.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqEnergyThreshold.AcquisitionInputWidth = 60;
            this.acqEnergyThreshold.AcquisitionName = "Energy (0-4095)";
            this.acqEnergyThreshold.AcquisitionTag = "energy_threshold";
            this.acqEnergyThreshold.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqEnergyThreshold.AutoSize = true;
            this.acqEnergyThreshold.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqEnergyThreshold.BackColor = System.Drawing.Color.Transparent;
            this.acqEnergyThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqEnergyThreshold.Location = new System.Drawing.Point(8, 127);
            this.acqEnergyThreshold.Margin = new System.Windows.Forms.Padding(0);
            this.acqEnergyThreshold.Name = "acqEnergyThreshold";
            this.acqEnergyThreshold.Size = new System.Drawing.Size(200, 20);
            this.acqEnergyThreshold.TabIndex = 10;
            this.acqEnergyThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqTriggerThreshold
            // 
            this.acqTriggerThreshold.AcquisitionFormatString = "{0:0}";
            this.acqTriggerThreshold.AcquisitionInputLeft = 140;
            this.acqTriggerThreshold.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.TextBox;
            this.acqTriggerThreshold.AcquisitionInputWidth = 60;
            this.acqTriggerThreshold.AcquisitionName = "Trigger (0-4095)";
            this.acqTriggerThreshold.AcquisitionTag = "trigger_threshold";
            this.acqTriggerThreshold.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqTriggerThreshold.AutoSize = true;
            this.acqTriggerThreshold.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqTriggerThreshold.BackColor = System.Drawing.Color.Transparent;
            this.acqTriggerThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqTriggerThreshold.Location = new System.Drawing.Point(8, 77);
            this.acqTriggerThreshold.Margin = new System.Windows.Forms.Padding(0);
            this.acqTriggerThreshold.Name = "acqTriggerThreshold";
            this.acqTriggerThreshold.Size = new System.Drawing.Size(200, 20);
            this.acqTriggerThreshold.TabIndex = 6;
            this.acqTriggerThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnFiltersEditParameters
            // 
            this.btnFiltersEditParameters.BackColor = System.Drawing.SystemColors.Control;
            this.btnFiltersEditParameters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnFiltersEditParameters.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFiltersEditParameters.Location = new System.Drawing.Point(79, 6);
            this.btnFiltersEditParameters.Name = "btnFiltersEditParameters";
            this.btnFiltersEditParameters.Size = new System.Drawing.Size(72, 35);
            this.btnFiltersEditParameters.TabIndex = 3;
            this.btnFiltersEditParameters.Text = "Edit Filter Parameters";
            this.btnFiltersEditParameters.UseVisualStyleBackColor = false;
            this.btnFiltersEditParameters.Click += new System.EventHandler(this.btnFiltersEditParameters_Click);
            // 
            // acqBaselineAverage
            // 
            this.acqBaselineAverage.AcquisitionFormatString = "{0:g}";
            this.acqBaselineAverage.AcquisitionInputLeft = 140;
            this.acqBaselineAverage.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqBaselineAverage.AcquisitionInputWidth = 60;
            this.acqBaselineAverage.AcquisitionName = "Baseline Average Length";
            this.acqBaselineAverage.AcquisitionTag = "baseline_length";
            this.acqBaselineAverage.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqBaselineAverage.AutoSize = true;
            this.acqBaselineAverage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqBaselineAverage.BackColor = System.Drawing.Color.Transparent;
            this.acqBaselineAverage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaselineAverage.Location = new System.Drawing.Point(8, 50);
            this.acqBaselineAverage.Margin = new System.Windows.Forms.Padding(0);
            this.acqBaselineAverage.Name = "acqBaselineAverage";
            this.acqBaselineAverage.Size = new System.Drawing.Size(200, 22);
            this.acqBaselineAverage.TabIndex = 4;
            this.acqBaselineAverage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqParset
            // 
            this.acqParset.AcquisitionFormatString = "{0}";
            this.acqParset.AcquisitionInputLeft = 120;
            this.acqParset.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqParset.AcquisitionInputWidth = 60;
            this.acqParset.AcquisitionName = "Peaking Time";
            this.acqParset.AcquisitionTag = "parset";
            this.acqParset.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.MicroSeconds;
            this.acqParset.AutoSize = true;
            this.acqParset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqParset.BackColor = System.Drawing.Color.Transparent;
            this.acqParset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqParset.Location = new System.Drawing.Point(11, 20);
            this.acqParset.Margin = new System.Windows.Forms.Padding(0);
            this.acqParset.Name = "acqParset";
            this.acqParset.Size = new System.Drawing.Size(199, 22);
            this.acqParset.TabIndex = 1;
            this.acqParset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelSepParset
            // 
            this.labelSepParset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSepParset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSepParset.Location = new System.Drawing.Point(5, 48);
            this.labelSepParset.Name = "labelSepParset";
            this.labelSepParset.Size = new System.Drawing.Size(218, 2);
            this.labelSepParset.TabIndex = 9;
            // 
            // groupBoxGenset
            // 
            this.groupBoxGenset.Controls.Add(this.labelSepGenset);
            this.groupBoxGenset.Controls.Add(this.acqGenset);
            this.groupBoxGenset.Controls.Add(this.panelGenset);
            this.groupBoxGenset.Controls.Add(this.panelGensetCommands);
            this.groupBoxGenset.Controls.Add(this.acqDynamicRange);
            this.groupBoxGenset.Controls.Add(this.acqEvPerBin);
            this.groupBoxGenset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxGenset.Location = new System.Drawing.Point(3, 426);
            this.groupBoxGenset.Name = "groupBoxGenset";
            this.groupBoxGenset.Size = new System.Drawing.Size(232, 234);
            this.groupBoxGenset.TabIndex = 2;
            this.groupBoxGenset.TabStop = false;
            this.groupBoxGenset.Tag = "General Set ";
            this.groupBoxGenset.Text = "General Set";
            // 
            // labelSepGenset
            // 
            this.labelSepGenset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSepGenset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSepGenset.Location = new System.Drawing.Point(5, 48);
            this.labelSepGenset.Name = "labelSepGenset";
            this.labelSepGenset.Size = new System.Drawing.Size(218, 2);
            this.labelSepGenset.TabIndex = 17;
            // 
            // acqGenset
            // 
            this.acqGenset.AcquisitionFormatString = "{0}";
            this.acqGenset.AcquisitionInputLeft = 140;
            this.acqGenset.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqGenset.AcquisitionInputWidth = 60;
            this.acqGenset.AcquisitionName = "Genset";
            this.acqGenset.AcquisitionTag = "genset";
            this.acqGenset.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqGenset.AutoSize = true;
            this.acqGenset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqGenset.BackColor = System.Drawing.Color.Transparent;
            this.acqGenset.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqGenset.Location = new System.Drawing.Point(11, 20);
            this.acqGenset.Margin = new System.Windows.Forms.Padding(0);
            this.acqGenset.Name = "acqGenset";
            this.acqGenset.Size = new System.Drawing.Size(200, 22);
            this.acqGenset.TabIndex = 0;
            this.acqGenset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panelGenset
            // 
            this.panelGenset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelGenset.Controls.Add(this.acqMCABinWidth);
            this.panelGenset.Controls.Add(this.acqBaseGain);
            this.panelGenset.Controls.Add(this.acqNumberBins);
            this.panelGenset.Location = new System.Drawing.Point(3, 54);
            this.panelGenset.Name = "panelGenset";
            this.panelGenset.Size = new System.Drawing.Size(224, 80);
            this.panelGenset.TabIndex = 1;
            // 
            // acqMCABinWidth
            // 
            this.acqMCABinWidth.AcquisitionFormatString = "{0:0.000}";
            this.acqMCABinWidth.AcquisitionInputLeft = 140;
            this.acqMCABinWidth.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericUpDown;
            this.acqMCABinWidth.AcquisitionInputWidth = 60;
            this.acqMCABinWidth.AcquisitionName = "MCA Bin Width (1: Finest)";
            this.acqMCABinWidth.AcquisitionTag = "mca_bin_width";
            this.acqMCABinWidth.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqMCABinWidth.AutoSize = true;
            this.acqMCABinWidth.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqMCABinWidth.BackColor = System.Drawing.Color.Transparent;
            this.acqMCABinWidth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqMCABinWidth.Location = new System.Drawing.Point(8, 56);
            this.acqMCABinWidth.Margin = new System.Windows.Forms.Padding(0);
            this.acqMCABinWidth.Name = "acqMCABinWidth";
            this.acqMCABinWidth.Size = new System.Drawing.Size(203, 25);
            this.acqMCABinWidth.TabIndex = 3;
            this.acqMCABinWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqBaseGain
            // 
            this.acqBaseGain.AcquisitionFormatString = "{0:0.000}";
            this.acqBaseGain.AcquisitionInputLeft = 140;
            this.acqBaseGain.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.NumericUpDown;
            this.acqBaseGain.AcquisitionInputWidth = 60;
            this.acqBaseGain.AcquisitionName = "Base Gain (1-100)";
            this.acqBaseGain.AcquisitionTag = "gain";
            this.acqBaseGain.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqBaseGain.AutoSize = true;
            this.acqBaseGain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqBaseGain.BackColor = System.Drawing.Color.Transparent;
            this.acqBaseGain.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqBaseGain.Location = new System.Drawing.Point(8, 4);
            this.acqBaseGain.Margin = new System.Windows.Forms.Padding(0);
            this.acqBaseGain.Name = "acqBaseGain";
            this.acqBaseGain.Size = new System.Drawing.Size(203, 25);
            this.acqBaseGain.TabIndex = 1;
            this.acqBaseGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqNumberBins
            // 
            this.acqNumberBins.AcquisitionFormatString = "{0:g}";
            this.acqNumberBins.AcquisitionInputLeft = 140;
            this.acqNumberBins.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqNumberBins.AcquisitionInputWidth = 60;
            this.acqNumberBins.AcquisitionName = "Number MCA Bins";
            this.acqNumberBins.AcquisitionTag = "number_mca_channels";
            this.acqNumberBins.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqNumberBins.AutoSize = true;
            this.acqNumberBins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqNumberBins.BackColor = System.Drawing.Color.Transparent;
            this.acqNumberBins.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqNumberBins.Location = new System.Drawing.Point(8, 31);
            this.acqNumberBins.Margin = new System.Windows.Forms.Padding(0);
            this.acqNumberBins.Name = "acqNumberBins";
            this.acqNumberBins.Size = new System.Drawing.Size(200, 22);
            this.acqNumberBins.TabIndex = 2;
            this.acqNumberBins.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panelGensetCommands
            // 
            this.panelGensetCommands.Controls.Add(this.cmdGensetSave);
            this.panelGensetCommands.Controls.Add(this.cmdGensetUndo);
            this.panelGensetCommands.Controls.Add(this.cmdGensetApply);
            this.panelGensetCommands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelGensetCommands.Location = new System.Drawing.Point(3, 187);
            this.panelGensetCommands.Name = "panelGensetCommands";
            this.panelGensetCommands.Size = new System.Drawing.Size(226, 44);
            this.panelGensetCommands.TabIndex = 16;
            // 
            // cmdGensetSave
            // 
            this.cmdGensetSave.Enabled = false;
            this.cmdGensetSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdGensetSave.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdGensetSave.Location = new System.Drawing.Point(153, 8);
            this.cmdGensetSave.Name = "cmdGensetSave";
            this.cmdGensetSave.Size = new System.Drawing.Size(70, 32);
            this.cmdGensetSave.TabIndex = 7;
            this.cmdGensetSave.Text = "Save";
            this.cmdGensetSave.UseVisualStyleBackColor = true;
            this.cmdGensetSave.Click += new System.EventHandler(this.cmdGensetSave_Click);
            // 
            // cmdGensetUndo
            // 
            this.cmdGensetUndo.Enabled = false;
            this.cmdGensetUndo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdGensetUndo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdGensetUndo.Location = new System.Drawing.Point(79, 8);
            this.cmdGensetUndo.Name = "cmdGensetUndo";
            this.cmdGensetUndo.Size = new System.Drawing.Size(70, 32);
            this.cmdGensetUndo.TabIndex = 6;
            this.cmdGensetUndo.Text = "Undo";
            this.cmdGensetUndo.UseVisualStyleBackColor = true;
            this.cmdGensetUndo.Click += new System.EventHandler(this.cmdGensetUndo_Click);
            // 
            // cmdGensetApply
            // 
            this.cmdGensetApply.Enabled = false;
            this.cmdGensetApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdGensetApply.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdGensetApply.Location = new System.Drawing.Point(3, 8);
            this.cmdGensetApply.Name = "cmdGensetApply";
            this.cmdGensetApply.Size = new System.Drawing.Size(70, 32);
            this.cmdGensetApply.TabIndex = 5;
            this.cmdGensetApply.Text = "Apply";
            this.cmdGensetApply.UseVisualStyleBackColor = true;
            this.cmdGensetApply.Click += new System.EventHandler(this.cmdGensetApply_Click);
            // 
            // acqDynamicRange
            // 
            this.acqDynamicRange.AcquisitionFormatString = "{0:0.000}";
            this.acqDynamicRange.AcquisitionInputLeft = 140;
            this.acqDynamicRange.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.ComboBox;
            this.acqDynamicRange.AcquisitionInputWidth = 61;
            this.acqDynamicRange.AcquisitionName = "Dynamic Range (keV)";
            this.acqDynamicRange.AcquisitionTag = "";
            this.acqDynamicRange.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqDynamicRange.AutoSize = true;
            this.acqDynamicRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqDynamicRange.BackColor = System.Drawing.Color.Transparent;
            this.acqDynamicRange.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqDynamicRange.Location = new System.Drawing.Point(11, 138);
            this.acqDynamicRange.Margin = new System.Windows.Forms.Padding(0);
            this.acqDynamicRange.Name = "acqDynamicRange";
            this.acqDynamicRange.Size = new System.Drawing.Size(201, 22);
            this.acqDynamicRange.TabIndex = 4;
            this.acqDynamicRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // acqEvPerBin
            // 
            this.acqEvPerBin.AcquisitionFormatString = "{0:g}";
            this.acqEvPerBin.AcquisitionInputLeft = 130;
            this.acqEvPerBin.AcquisitionInputUI = QUARONIX.UI.AcquisitionInput.QuaronixInputUI.Label;
            this.acqEvPerBin.AcquisitionInputWidth = 60;
            this.acqEvPerBin.AcquisitionName = "eV/Bin";
            this.acqEvPerBin.AcquisitionTag = "";
            this.acqEvPerBin.AcquisitionUnit = QUARONIX.UI.AcquisitionInput.QuaronixUnit.None;
            this.acqEvPerBin.AutoSize = true;
            this.acqEvPerBin.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.acqEvPerBin.BackColor = System.Drawing.Color.Transparent;
            this.acqEvPerBin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acqEvPerBin.Location = new System.Drawing.Point(11, 165);
            this.acqEvPerBin.Margin = new System.Windows.Forms.Padding(0);
            this.acqEvPerBin.Name = "acqEvPerBin";
            this.acqEvPerBin.Size = new System.Drawing.Size(190, 14);
            this.acqEvPerBin.TabIndex = 11;
            this.acqEvPerBin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PageUdxpAcquisition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PageUdxpAcquisition";
            this.Size = new System.Drawing.Size(238, 910);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.groupBoxFippi.ResumeLayout(false);
            this.groupBoxFippi.PerformLayout();
            this.groupBoxParset.ResumeLayout(false);
            this.groupBoxParset.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panelParset.ResumeLayout(false);
            this.panelParset.PerformLayout();
            this.groupBoxGensetDependent.ResumeLayout(false);
            this.groupBoxGensetDependent.PerformLayout();
            this.groupBoxGenset.ResumeLayout(false);
            this.groupBoxGenset.PerformLayout();
            this.panelGenset.ResumeLayout(false);
            this.panelGenset.PerformLayout();
            this.panelGensetCommands.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBoxGensetDependent;
        private QUARONIX.UI.AcquisitionInput acqParset;
        private System.Windows.Forms.Button btnFiltersEditParameters;
        private QUARONIX.UI.AcquisitionInput acqTriggerThreshold;
        private QUARONIX.UI.AcquisitionInput acqBaselineThreshold;
        private QUARONIX.UI.AcquisitionInput acqEnergyThreshold;
        private QUARONIX.UI.AcquisitionInput acqNumberBins;
        private QUARONIX.UI.AcquisitionInput acqMCABinWidth;
        private QUARONIX.UI.AcquisitionInput acqBaselineAverage;
        private System.Windows.Forms.Panel panelGensetCommands;
        private System.Windows.Forms.Button cmdGensetApply;
        /// <summary>
        /// Placed on groupBoxGenset rather than panelGenset, so InitAcquisitionControls adds it to
        /// the genset set by hand.
        /// </summary>
        private QUARONIX.UI.AcquisitionInput acqDynamicRange;
        private System.Windows.Forms.GroupBox groupBoxFippi;
        /// <summary>
        /// Its items are the "low - high" range strings of the active module's fippis.
        /// </summary>
        private QUARONIX.UI.AcquisitionInput acqFippi;
        private QUARONIX.UI.AcquisitionInput acqGenset;
        private QUARONIX.UI.AcquisitionInput acqBaseGain;
        /// <summary>
        /// Within this page, only UpdateEvPerBin sets its value; it belongs to neither set nor to
        /// the selectors.
        /// </summary>
        private QUARONIX.UI.AcquisitionInput acqEvPerBin;
        private System.Windows.Forms.GroupBox groupBoxParset;
        private System.Windows.Forms.GroupBox groupBoxGenset;
        private System.Windows.Forms.Button cmdGensetSave;
        private System.Windows.Forms.Button cmdGensetUndo;
        private System.Windows.Forms.Panel panelParset;
        private System.Windows.Forms.Panel panelGenset;
        /// <summary>
        /// Holds the parset Apply, Undo and Save buttons.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button cmdParsetSave;
        private System.Windows.Forms.Button cmdParsetUndo;
        private System.Windows.Forms.Button cmdParsetApply;
        private System.Windows.Forms.Label labelSepParset;
        private System.Windows.Forms.Label labelSepGenset;
        /// <summary>
        /// Hidden in the designer (Visible false); UpdateFippiControls changes only its Enabled
        /// state.
        /// </summary>
        private QUARONIX.UI.AcquisitionInput acquisitionInputClockSpeed;
        private QUARONIX.UI.AcquisitionInput acqGainTrim;
        private System.Windows.Forms.Label labelSepThresholds;
        private System.Windows.Forms.Label labelThresholds;

        #endregion
    }
}
