/*
 * Main window of the program. It connects to Handel using the ini file from the command line, or
 * one the user picks after a failed start. Once the board is known, it builds graph tabs in
 * tabGraph and configuration tabs in tabSS to match the board's capabilities. Handel status
 * changes are passed to the UI thread in _Handel_StatusChanged, which updates the status text, the
 * LED, menu enabling (through ToggleControls) and whether the MCA or mapping tabs are enabled.
 * Optional pages are added and removed through paired helpers that attach and detach handlers and
 * load or save each page's options. Data file menus share PromptFileName and GetHeader, so every
 * export gets the same header and the dialog remembers the last folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NationalInstruments;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using Skybound.VisualStyles;

using QUARONIX.Components;
using QUARONIX.ProSpect.Helpers;
using QUARONIX.ProSpect.ConfigPages;
using QUARONIX.ProSpect.GraphPages;
using QUARONIX.QuickConfig;
using QUARONIX.UI;

namespace QUARONIX.ProSpect
{
    public partial class FMain : Form
    {
        /// <summary>
        /// Class-wide logger, used for Handel errors, failed error reports and the step-by-step
        /// trace written by CheckHandelReady.
        /// </summary>
        private static readonly ILog log = Log.GetLogger(typeof(FMain));

        /// <summary>
        /// Menu items that ToggleControls disables on Stopped and on Error and re-enables on Ready.
        /// Filled once by InitMenuDisableList.
        /// </summary>
        private ArrayList _MenuDisableOnDisconnect = new ArrayList();
        /// <summary>
        /// Menu items that ToggleControls disables on Running, SpecialRun, Mapping, Busy and Error
        /// and re-enables on Ready. The SCA open and save items are in both lists.
        /// </summary>
        private ArrayList _MenuDisableOnRunning = new ArrayList();
        /// <summary>
        /// Pairs a status-bar label with the composite format used to show one acquisition value.
        /// For example, format "Clock: {0} MHz" with value 40 shows "Clock: 40 MHz". Copies of the
        /// struct are taken out of the dictionary, but Update writes only through the Label
        /// reference, so a copy still changes the real label.
        /// </summary>
        private struct StatusBarAcqValContext
        {
            public string Format;
            public ToolStripStatusLabel Label;

            public StatusBarAcqValContext(string format, ToolStripStatusLabel label)
            {
                this.Format = format;
                this.Label = label;
            }

            public void Update(object value)
            {
                Label.Text = string.Format(Format, value);
            }
        }
        /// <summary>
        /// Keyed by acquisition name. InitStatusBar replaces the whole dictionary for each board,
        /// and _Handel_AcquisitionValueUpdated ignores values whose name is not a key here.
        /// </summary>
        private Dictionary<string, StatusBarAcqValContext> _StatusBarAcqs = new Dictionary<string, StatusBarAcqValContext>();

        /// <summary>
        /// Written as the first line of every exported data header by GetHeader.
        /// </summary>
        private const int EXPORT_FILE_VERSION = 2;
        /// <summary>
        /// Seconds a notification stays in the status bar. DisplayNotification turns this into a
        /// 30000 ms timer interval, and the first tick clears the label.
        /// </summary>
        private const int NOTIFICATION_DISPLAY_SECONDS = 30;

        /// <summary>
        /// Tool windows created on first use by their menu handlers and reused until the user
        /// closes (disposes) them.
        /// </summary>
        private DSPParametersEditor _DSPParameters;
        private LogWindow _LogWindow;
        private FBoardInfo _BoardInfo;
        private FProspectOptions _OptionsForm;
        /// <summary>
        /// The one Handel wrapper shared by this form and every page. Its StatusChanged,
        /// AcquisitionValueUpdated and channel events are hooked in InitHandel.
        /// </summary>
        private HandelWrap _Handel;
        /// <summary>
        /// Graph pages hosted in tabGraph. The optional ones stay null on boards without the
        /// feature, so most uses check for null first.
        /// </summary>
        private PageMCA _PageMCA;
        private PageADC _PageADC;
        private PageBaseline _PageBaseline;
        private PageMapping _PageMapping;
        private PageGainMatch _PageGainMatch;
        private PageStjBiasScan _PageBiasScan;
        private PageFalconCharacterization _PageCharacterization;

        /// <summary>
        /// Configuration pages hosted in tabSS. The acquisition and detector pages come from
        /// PageFactory on every setup, so their concrete type follows the connected board.
        /// </summary>
        private ConfigPage _PageAcquisition;
        private PageDetectorBase _PageDetector;
        private PageSCA _PageSCA;
        private PageSystem _PageSystem;
        private PageStjAuxiliary _PageStjAuxiliary;

        /// <summary>
        /// One-shot timer: DisplayNotification starts it and its own first tick stops it.
        /// </summary>
        private Timer _NotificationTimer;

        /// <summary>
        /// Last folder and base file name chosen in PromptFileName, used as the starting point of
        /// the next data file dialog. The folder is also saved and restored through OptionsSave and
        /// OptionsGet.
        /// </summary>
        private string _DataSavePath;
        private string _DataSaveName;
        /// <summary>
        /// True from construction until FMain_Load finishes. FMain_FormClosing returns at once
        /// while it is set, so a failed start closes the form without saving options or prompting.
        /// </summary>
        private bool _IsLoading;

        /// <summary>
        /// Builds the designer controls and wires the handlers, but does not connect. The
        /// connection is made in FMain_Load, and the wait cursor and splash screen started here
        /// stay up until Load ends.
        /// </summary>
        public FMain()
        {
            _IsLoading = true;

            InitializeComponent();

            // Keeps the form hidden while the splash screen is up during construction.
            this.Visible = false;
            this.FormClosing += new FormClosingEventHandler(FMain_FormClosing);
            this.Load += new EventHandler(FMain_Load);
            // The firmware, ini path and notification labels share one click handler, which opens
            // the file path stored in the clicked label's Tag.
            this.toolStripStatusLabelIniPath.Click += new EventHandler(toolStripStatusLabelClick);
            this.toolStripStatusLabelFddPath.Click += new EventHandler(toolStripStatusLabelClick);
            this.toolStripStatusLabelNotification.Click += new EventHandler(toolStripStatusLabelClick);

            this.Cursor = Cursors.WaitCursor;

            // Start the loading screen
            SplashScreen.ShowForm(this.Icon);

            // Created without an interval; DisplayNotification sets the interval before every
            // start.
            _NotificationTimer = new Timer();
            _NotificationTimer.Tick += new EventHandler(_NotificationTimer_Tick);

            // Options form used for every yes/no prompt in this class (Prompt with an option key)
            // and handed to PageFactory for the acquisition and detector pages.
            _OptionsForm = FProspectOptions.GetOptions();
            _OptionsForm.Icon = this.Icon;

            // Creates the Handel component and associates with this form
            _Handel = HandelWrap.GetHandel();

            // Both calls use menu items created by InitializeComponent, so they must come after
            // it.
            InitMenuDisableList();
            InitChannelSwitching();
        }

        private void InitChannelSwitching()
        {
            // The Channels menu is hidden, but its Alt+Left and Alt+Right shortcuts still step the
            // channel selector backwards and forwards.
            previousToolStripMenuItem.Click += delegate { channelSelector.Previous(); };
            nextToolStripMenuItem.Click += delegate { channelSelector.Next(); };
        }

        private void _NotificationTimer_Tick(object sender, EventArgs e)
        {
            // Clears the Tag together with the text and tooltip, so clicking the empty label
            // afterwards opens nothing.
            toolStripStatusLabelNotification.Tag = toolStripStatusLabelNotification.Text = toolStripStatusLabelNotification.ToolTipText = string.Empty;
            _NotificationTimer.Stop();
        }

        /// <summary>Shows a message in the status bar.</summary>
        /// <param name="notification">The message to be shown in the notification area.</param>
        private void DisplayNotification(string notification, string filename = null)
        {
            // Stopping first restarts the countdown, so a new message gets the full 30 seconds
            // even if an older one was still showing.
            _NotificationTimer.Stop();

            toolStripStatusLabelNotification.Tag = filename;
            toolStripStatusLabelNotification.Text = toolStripStatusLabelNotification.ToolTipText = notification;

            _NotificationTimer.Interval = NOTIFICATION_DISPLAY_SECONDS * 1000;
            _NotificationTimer.Start();
        }

        /// <summary>
        /// Rebuilds the page set for the board found after connecting. It first swaps the
        /// acquisition and detector page types, then adds or removes each optional page according
        /// to _Handel.Board, then lets every existing page re-read board-specific settings.
        /// InitFormAfterConnection calls it when Handel moves from Startingup to Ready.
        /// </summary>
        private void SetupPages()
        {
            // Redraw is locked while many tabs are added or removed; the finally block always
            // unlocks it, even if a page constructor throws.
            Win32API.LockWindow(this.Handle);

            try
            {
                // The acquisition page is placed at tab index 0. Both config pages must exist
                // before the InitializeAfterConnection calls below, which use them without a null
                // check.
                SetAcquisitionPageType();
                SetDetectorPageType();

                // The MCA page is created once and kept across reconnects and configuration
                // reloads.
                if (_PageMCA == null)
                {
                    _PageMCA = new PageMCA(_Handel);
                    AddGraphPage(_PageMCA);
                }

                // These functions rely heavily on the _Handel.Board to determine which
                // pages are visible, the _Handel.Board is only valid after there is a 
                // non retry connection to handel, so call this in _handel_StatusChanged
                // when we move to Ready.
                SetBiasScanPageVisibility(_Handel.Board.SupportsStjFeatures);
                // Each visibility call also shows or hides the File menu items tied to its page,
                // so menus and tabs change together.
                SetBaseLinePageVisibility(_Handel.Board.SupportsBaseline);
                SetGainMatchPageVisible(_Handel.IsMultiChannel, _Handel.Board.SupportsStjFeatures);
                SetMappingPageVisibility(_Handel.Board.SupportsMapping);
                // PageSystem has the same type on every board. After the first call,
                // SetConfigPageVisible disposes the fresh instance and keeps the existing one with
                // its state.
                _PageSystem = SetConfigPageVisible(_PageSystem,
                    () => new PageSystem(_Handel),
                    PageNoop);
                // The characterization page is decided by PageFactory; the boolean passed here is
                // computed from the board type.
                SetCharacterizationPageVisibility(_Handel.Board.Type == BoardType.falconxn);
                // The ADC page is inserted at tab index 1, directly after the MCA tab when that
                // index exists.
                SetADCPageVisibility();
                SetScaPageVisible(HandelUdxp.SupportsSca(_Handel));
                SetSTJAuxPageVisible();
                // Boards without STJ support already get null back from SetSTJAuxPageVisible; this
                // keeps the field null for them.
                if (!_Handel.Board.SupportsStjFeatures)
                {
                    _PageStjAuxiliary = null;
                }

                // These functions use the current setting from PageSystem, re-call configuration
                // items that differ between board types.
                _PageMCA.InitializeAfterConnection();
                // These run after all visibility changes, so pages created above are initialised
                // too. The optional pages are guarded because they are null on boards without the
                // feature.
                _PageADC.InitializeAfterConnection();
                _PageSystem.InitializeAfterConnection();
                _PageDetector.InitializeAfterConnection();
                _PageAcquisition.InitializeAfterConnection();

                if (_PageSCA != null)
                    _PageSCA.InitializeAfterConnection();

                if (_PageStjAuxiliary != null)
                    _PageStjAuxiliary.InitializeAfterConnection();

                if (_PageBaseline != null)
                    _PageBaseline.InitializeAfterConnection();

                if (_PageBiasScan != null)
                    _PageBiasScan.InitializeAfterConnection();

                if (_PageGainMatch != null)
                    _PageGainMatch.InitializeAfterConnection();

                if (_PageMapping != null)
                    _PageMapping.InitializeAfterConnection();

                if (_PageCharacterization != null)
                    _PageCharacterization.InitializeAfterConnection();

                // Re-applies the stored help-text and timer options, because some graph pages may
                // be new.
                SetGraphOption();
                SetTimerOption();
            }
            finally
            {
                Win32API.UnlockWindow();
            }
        }

        /// <summary>
        /// Inserts page at pageIndex when that index falls inside the current tab list, and appends
        /// it otherwise. For example, with 3 tabs, index 1 puts the page second, while index 5 or
        /// null makes it the fourth tab.
        /// </summary>
        private void AddTabPage(TabControl container, TabPage page, int? pageIndex)
        {
            if (pageIndex != null && pageIndex.Value < container.TabPages.Count)
            {
                // Saves the selected tab and restores it after the insert, so inserting a page
                // does not change which tab the user is looking at.
                TabPage selected = container.SelectedTab;
                container.SelectedTab = page;
                container.TabPages.Insert(pageIndex.Value, page);
                container.SelectedTab = selected;
            }
            else
            {
                container.TabPages.Add(page);
            }
        }

        /// <summary>
        /// Removes a tab. When the guard holds and more than one tab exists, the selection first
        /// moves to tab 1 if tab 0 is selected, and to tab 0 otherwise.
        /// </summary>
        private void RemoveTabPage(TabControl container, TabPage page)
        {
            if (page.Parent == container.SelectedTab && container.TabCount > 1)
            {
                int newSelection = (container.SelectedIndex == 0) ? 1 : 0;
                container.SelectedIndex = newSelection;
            }

            container.TabPages.Remove(page);
        }

        /// <summary>
        /// Adds the given <paramref name="graphPage"/> to the internal tab control.
        /// </summary>
        /// <param name="graphPage">Graph page to add.</param>
        private void AddGraphPage(GraphPage graphPage, int? pageIndex = null)
        {
            // The tab caption comes from the page's spectrum type; ConfigureGraphPage then docks
            // the page so it fills the tab.
            TabPage selected = new TabPage(Converters.CaptionFromSpectrumType(graphPage.SpectrumType));
            selected.Controls.Add(graphPage);
            selected.BackColor = SystemColors.Control;
            AddTabPage(tabGraph, selected, pageIndex);

            // Handlers and saved options are applied after the page is parented to its tab.
            ConfigureGraphPage(graphPage);
        }

        /// <summary>
        /// Wires up standard graph page event handlers.
        /// </summary>
        /// <param name="graphPage">Graph page to add.</param>
        private void ConfigureGraphPage(GraphPage graphPage)
        {
            // Every graph page gets the same four handlers, and RemoveGraphPage detaches the same
            // four.
            graphPage.Dock = DockStyle.Fill;
            graphPage.RequestStartRun += new EventHandler(graphPage_RequestStartRun);
            graphPage.RequestSaveSpectrum += new EventHandler(graphPage_RequestSaveSpectrum);
            graphPage.ShowHandelException += new EventHandler<HandelExceptionEventArgs>(page_ShowHandelException);
            graphPage.AcquisitionChangesApplied += new EventHandler(page_AcquistionChangesApplied);
            // Loads the page's saved options under this form's name; RemoveGraphPage and
            // OptionsSave write them under the same name.
            graphPage.OptionsGet(this.Name);
        }

        /// <summary>
        /// Toggles standard graph page event handlers and removes the Graph Page from the UI.
        /// </summary>
        /// <param name="graphPage">GraphPage to remove.</param>
        private void RemoveGraphPage(GraphPage graphPage)
        {
            // Options are saved first, while the page is still inside its tab.
            graphPage.OptionsSave(this.Name);
            RemoveTabPage(tabGraph, (TabPage)graphPage.Parent);

            // Removing with a new delegate works because delegates made from the same instance
            // method on the same target compare equal.
            graphPage.RequestStartRun -= new EventHandler(graphPage_RequestStartRun);
            graphPage.RequestSaveSpectrum -= new EventHandler(graphPage_RequestSaveSpectrum);
            graphPage.ShowHandelException -= new EventHandler<HandelExceptionEventArgs>(page_ShowHandelException);
            graphPage.AcquisitionChangesApplied -= new EventHandler(page_AcquistionChangesApplied);

            // Disposes the page itself; callers must not use the reference afterwards.
            graphPage.Dispose();            
        }

        private void graphPage_RequestSaveSpectrum(object sender, EventArgs e)
        {
            // A page raises this from its own save command, so the sender is the page whose
            // spectrum is saved.
            SaveSpectrum((GraphPage)sender);
        }

        private void page_ShowHandelException(object sender, HandelExceptionEventArgs e)
        {
            log.Error("Handel exception", e.Exception);
            // Besides logging, ShowException tries to file an error report with the log files
            // attached.
            ShowException(e.Exception);
        }

        /// <summary>
        /// Runs before a page starts a run. If the acquisition, detector or SCA page has unapplied
        /// edits, the user is asked, through the OPT_ApplyBeforeRun prompt, whether to apply them.
        /// The run starts whatever the answer.
        /// </summary>
        private void graphPage_RequestStartRun(object sender, EventArgs e)
        {
            bool askToApply = false;
            askToApply |= _PageAcquisition.NeedApply;
            askToApply |= _PageDetector.NeedApply;
            if (_PageSCA != null)
            {
                askToApply |= _PageSCA.NeedApply;
            }

            if (askToApply)
            {
                string message = "Would you like to apply the acquisition value before"
                    + " starting the run?";

                // A "no" leaves askToApply false, so nothing is applied, but the page still starts
                // with the values already on the board.
                askToApply = _OptionsForm.Prompt("OPT_ApplyBeforeRun", message);
            }

            if (askToApply)
            {
                // Each page is applied only if it still has pending edits, in acquisition,
                // detector, SCA order.
                if (_PageAcquisition.NeedApply)
                    _PageAcquisition.Apply();

                if (_PageDetector.NeedApply)
                    _PageDetector.Apply();

                if (_PageSCA != null && _PageSCA.NeedApply)
                {
                    _PageSCA.Apply();
                }
            }

            ((GraphPage)sender).Start();
        }

        /// <summary>
        /// Adds the given <paramref name="configPage"/> to the internal tab control.
        /// </summary>
        /// <param name="configPage">Configuration page to add.</param>
        /// <param name="pageIndex">Specific index at which to add the tab, placing at the end if null.</param>
        private void AddConfigPage(ConfigPage configPage, int? pageIndex = null)
        {
            // A null index becomes the current tab count, which AddTabPage treats as append.
            if (pageIndex == null)
                pageIndex = tabSS.TabPages.Count;

            // The TabPage gets the page's own name as caption; the config page is docked to fill
            // it.
            TabPage selected = new TabPage(configPage.PageName) { Dock = DockStyle.Fill, BackColor = SystemColors.Control };
            selected.Controls.Add(configPage);

            configPage.Dock = DockStyle.Fill;
            AddTabPage(tabSS, selected, pageIndex);

            // Three handlers are attached here and detached again in RemoveConfigPage.
            configPage.AcqInputPressedEnterDuringRun += new EventHandler(configPage_AcqInputPressedEnterDuringRun);
            configPage.AcquisitionChangesApplied += new EventHandler(page_AcquistionChangesApplied);
            configPage.ShowHandelException += new EventHandler<HandelExceptionEventArgs>(page_ShowHandelException);
            // Saved options are loaded after the page is in its tab, matching RemoveConfigPage,
            // which saves them before removal.
            configPage.OptionsGet(this.Name);
        }

        private void RemoveConfigPage(ConfigPage configPage)
        {
            // Options are saved and handlers detached before the tab is removed, so no event
            // reaches this form while the page is torn down.
            configPage.OptionsSave(this.Name);
            configPage.AcqInputPressedEnterDuringRun -= new EventHandler(configPage_AcqInputPressedEnterDuringRun);
            configPage.AcquisitionChangesApplied -= new EventHandler(page_AcquistionChangesApplied);
            configPage.ShowHandelException -= new EventHandler<HandelExceptionEventArgs>(page_ShowHandelException);
            
            // RemoveConfigPage disposes both the hosting TabPage and the page; the reference must
            // not be used after this call.
            RemoveTabPage(tabSS, (TabPage)configPage.Parent);

            ((TabPage)configPage.Parent).Dispose();
            configPage.Dispose();
        }

        private void page_AcquistionChangesApplied(object sender, EventArgs e)
        {
            // Any applied change marks the configuration as unsaved. ToogleSaveStatus keeps the
            // indicator off on boards whose Board.NeedsSaveIni is false.
            ToogleSaveStatus(enableSave: true);
        }

        /// <summary>
        /// Raised when Enter is pressed in an acquisition input during a run. The user is asked,
        /// through the OPT_RestartRunToSetAcqValue prompt, whether to apply the value and restart
        /// the run. Declining leaves both the run and the edit as they are.
        /// </summary>
        private void configPage_AcqInputPressedEnterDuringRun(object sender, EventArgs e)
        {
            ConfigPage page = (ConfigPage)sender;

            string runName = "run";
            string acqName = "";

            // Wording example: while mapping the message says "A mapping run is currently in
            // progress", during a special run it says "special run", and otherwise just "run".
            if (_Handel.Mapping) runName = "mapping " + runName;
            else if (_Handel.CurrentStatus == HandelStatus.SpecialRun)
            {
                runName = "special " + runName;
            }

            // Only an AcquisitionInput carries a name; for any other focused control the value
            // name in the message is empty.
            if (page.ActiveControl is AcquisitionInput)
            {
                acqName = ((AcquisitionInput)page.ActiveControl).AcquisitionName;
            }

            string message = string.Format(
                  "A {0} is currently in progress.\r\n\r\n"
                    + "Would you like to apply the acquisition value"
                    + " {1} and restart it?", runName, acqName);

            if (!_OptionsForm.Prompt("OPT_RestartRunToSetAcqValue", message))
                return;

            // Mapping runs are stopped, applied and restarted one after another. MCA runs go
            // through StopAndDo, which takes the apply-and-restart steps as a delegate.
            if (_Handel.Mapping)
            {
                // Restart the run first and then save the value.  We somehow need to wait for
                // handel to no longer be in mapping status.
                PageMapping page1 = _PageMapping;
                page1.StopRun();
                page.Apply();
                page1.Start();
            }
            else
            {
                // This should restart the run too,
                PageMCA page1 = _PageMCA;
                page1.StopAndDo(delegate
                {
                    page.Apply();
                    page1.Start();
                });
            }
        }

        /// <summary>
        /// Correctly toggles the GraphPage from being visible/invisible in the UI.  
        /// If an existing page will no longer be visible it will save its options to disk.  
        /// If a new page will be visible it will load the options from disk.
        /// </summary>
        /// <typeparam name="T">Type of the GraphPage</typeparam>
        /// <param name="page">The existing GraphPage if one exists</param>
        /// <param name="createPage">Function to call that creates the GraphPage</param>
        /// <param name="destroyPage">Function to call that destroys the GraphPage, current options should be saved after this has been called</param>
        /// <param name="index">insert index, appending when null</param>
        /// <returns>Existing page if it was found, null if the page was created and not added, or the new page if the page was created and added as requested.</returns>
        private T SetGraphPageVisible<T>(T page, Func<T> createPage, Action<T> destroyPage, int? index = null) where T : GraphPage
        {
            // The factory is called every time, even when a page already exists, and its result
            // decides what happens. Null hides the page. The same type keeps the old page and
            // discards the new one. A different type replaces the old page. For example, on a
            // board change where the factory now returns another ADC page class, the old tab is
            // removed and the new page is added at the same index.
            T newPage = createPage();

            if (newPage != null)
            {
                if (page == null)
                {
                    //loads options
                    AddGraphPage(newPage, index);

                    return newPage;
                }
                else if (newPage.GetType() == page.GetType())
                {
                    //no visual change, but still allow it to create and destroy pages
                    destroyPage(newPage);
                    newPage.Dispose();
                    return page;
                }
                else
                {
                    //if page is already constructed, save options
                    bool selected = (tabGraph.SelectedTab == (TabPage)page.Parent);
                    // RemoveGraphPage saves options and disposes the old page; destroyPage then
                    // runs on it to detach any page-specific handlers.
                    RemoveGraphPage(page);
                    destroyPage(page);

                    AddGraphPage(newPage, index);

                    if (selected)
                        tabGraph.SelectedTab = (TabPage)newPage.Parent;

                    return newPage;
                }
            }
            else
            {
                // The factory returned null, so an existing page is removed. Null is returned so
                // the caller's field is cleared.
                if (page != null)
                {                    
                    RemoveGraphPage(page);

                    //when the options were being saved, the page was still in its parent
                    destroyPage(page);
                }
                
                return null;
            }


        }

        /// <summary>
        /// Correctly toggles the ConfigPage from being visible/invisible in the UI.  
        /// If an existing page will no longer be visible it will save its options to disk.  
        /// If a new page will be visible it will load the options from disk.
        /// </summary>
        /// <typeparam name="T">Type of the ConfigPage</typeparam>
        /// <param name="page">The existing configPage if one exists</param>
        /// <param name="createPage">Function to call that creates the configPage</param>
        /// <param name="destroyPage">Function to call that destroys the configPage, current options should be saved after this has been called</param>
        /// <param name="index">insert index, appending when null</param>
        /// <returns>Existing page if it was found, null if the page was created and not added, or the new page if the page was created and added as requested.</returns>
        private T SetConfigPageVisible<T>(T page, Func<T> createPage, Action<T> destroyPage, int? index = null) where T : ConfigPage
        {
            // Same three-way rule as SetGraphPageVisible, for configuration pages in tabSS through
            // AddConfigPage and RemoveConfigPage.
            T newPage = createPage();

            if (newPage != null)
            {
                if (page == null)
                {
                    //loads options
                    AddConfigPage(newPage, index);

                    return newPage;
                }
                else if (newPage.GetType() == page.GetType())
                {
                    //no visual change, but still allow it to create and destroy pages
                    destroyPage(newPage);
                    // The discarded duplicate is not in any tab, so disposing it directly is
                    // enough.
                    newPage.Dispose();
                    return page;
                }
                else
                {
                    //if page is already constructed, save options
                    bool selected = (tabSS.SelectedTab == (TabPage)page.Parent);
                    // The selection flag is read before RemoveConfigPage disposes the old page's
                    // TabPage.
                    RemoveConfigPage(page);
                    destroyPage(page);
                    AddConfigPage(newPage, index);

                    if (selected)
                        tabSS.SelectedTab = (TabPage)newPage.Parent;

                    return newPage;
                }
            }
            else
            {
                if (page != null)
                {
                    //when the options were being saved, the page was still in its parent
                    RemoveConfigPage(page);
                    destroyPage(page);
                }
                
                return null;
            }
        }

        /// <summary>
        /// Teardown for pages with no extra handlers. Method group conversion lets it stand in for
        /// an Action of any page type derived from Page.
        /// </summary>
        private void PageNoop(Page p)
        {
        }

        /// <summary>
        /// Creates or removes the SCA configuration page. Its two ROI events are attached only
        /// while the page exists. The SCA open and save menu items follow the visible flag on every
        /// call, whether or not the page changed.
        /// </summary>
        private void SetScaPageVisible(bool visible)
        {
            bool exists = _PageSCA != null;

            if (visible && !exists)
            {
                _PageSCA = new PageSCA(_Handel);
                AddConfigPage(_PageSCA);

                // These let the SCA page pull ROI limits from the MCA page through InsertRoiToSca.
                _PageSCA.InsertRoiRequested += new EventHandler(_PageSCA_InsertRoiRequested);
                _PageSCA.SyncAllRoiRequested += new EventHandler(_PageSCA_SyncAllRoiRequested);
            }
            else if (!visible & exists)
            {
                _PageSCA.InsertRoiRequested -= new EventHandler(_PageSCA_InsertRoiRequested);
                _PageSCA.SyncAllRoiRequested -= new EventHandler(_PageSCA_SyncAllRoiRequested);

                RemoveConfigPage(_PageSCA);
                _PageSCA = null;
            }

            mnuFileSaveSCA.Visible = visible;
            mnuFileOpenSCA.Visible = visible;
        }

        private void SetSTJAuxPageVisible()
        {
            // The factory returns a page only for boards with STJ support, so on other boards an
            // existing page is removed and null comes back.
            _PageStjAuxiliary = SetConfigPageVisible(_PageStjAuxiliary,
                () =>
                {
                    //this page is only visible for falcon x, udxp does not send its values
                    return (_Handel.Board.SupportsStjFeatures) ? new PageStjAuxiliary(_Handel) : null;
                }, 
                PageNoop);
        }

        /// <summary>
        /// Picks between PageStjGainMatch and PageGainMatch. Hidden and absent does nothing.
        /// Visible with the right kind returns early. Visible with the wrong kind removes the old
        /// page and adds the new one. Hidden and present removes the page. For example, a plain
        /// gain match page with stj now true sets both change flags and swaps in the STJ page.
        /// </summary>
        private void SetGainMatchPageVisible(bool visible, bool stj)
        {
            bool exists = _PageGainMatch != null;
            bool visibleChange = visible && !exists;
            bool hideChange = !visible && exists;

            //if page exists, and we need it to stay visible, we may still need to replace the page
            if (exists && !hideChange)
            {
                //if the visible page is different from what is expected now, we need to replace it.
                bool previousStj = _PageGainMatch is PageStjGainMatch;
                // True when the existing page already matches the requested kind, in either
                // direction.
                if ((stj && previousStj) || (!stj && !previousStj))
                    return;  //same page, no change needd
                else
                    visibleChange = hideChange = true;  //different, swap pages
            }

            if (hideChange)
            {
                // The completion handler is detached before RemoveGraphPage disposes the page.
                _PageGainMatch.GainMatchCompleted -= new EventHandler(_PageGainMatch_GainMatchCompleted);
                RemoveGraphPage(_PageGainMatch);
                _PageGainMatch = null;
            }

            if (visibleChange)
            {
                if (stj)
                    _PageGainMatch = new PageStjGainMatch(_Handel);
                else
                    _PageGainMatch = new PageGainMatch(_Handel);

                _PageGainMatch.GainMatchCompleted += new EventHandler(_PageGainMatch_GainMatchCompleted);
                AddGraphPage(_PageGainMatch);
            }
        }

        /// <summary>
        /// After a gain match, boards whose Board.NeedsSaveIni is set are offered a save of the
        /// current ini file through the OPT_SaveIniFileGainMatch prompt.
        /// </summary>
        private void _PageGainMatch_GainMatchCompleted(object sender, EventArgs e)
        {
            if (!_Handel.Board.NeedsSaveIni)
                return;

            const string SAVE_INI_FILE_OPTION = "OPT_SaveIniFileGainMatch";
            string message = "A gain match has just completed, do you want to save the configuration file?";

            if (_OptionsForm.Prompt(SAVE_INI_FILE_OPTION, message))
            {
                SaveConfiguration(_Handel.IniFile);
            }
        }

        #region Mapping for SCA

        /// <summary>
        /// Shows the latest mapping data on the SCA page when GetMappingData reports success. The
        /// array starts null and is filled by the callee through ref.
        /// </summary>
        void _PageMapping_ScaMappingDataUpdated(object sender, EventArgs e)
        {
            double[] mappingData = null;

            if (_PageMapping.GetMappingData(ref mappingData))
            {
                _PageSCA.DisplayScaData(mappingData);
            }
        }

        /// <summary>
        /// "Sync all" sends every MCA ROI; the insert request below sends only the active one.
        /// </summary>
        void _PageSCA_SyncAllRoiRequested(object sender, EventArgs e)
        {
            InsertRoiToSca(false);
        }

        private void _PageSCA_InsertRoiRequested(object sender, EventArgs e)
        {
            InsertRoiToSca(true);
        }

        /// <summary>
        /// Inserts all mca ROIs into the SCA.
        /// </summary>
        /// <param name="onlyActiveRoi">If true, will only insert the active ROI, inserts all ROIs otherwise.</param>
        private bool InsertRoiToSca(bool onlyActiveRoi)
        {
            // Collects ROI limits from the MCA page and passes them to the SCA page. With
            // onlyActiveRoi the arrays hold one entry from the active ROI. Otherwise they hold one
            // entry per ROI, taken by index. For example, 3 ROIs with onlyActiveRoi false gives
            // arrays of length 3 filled from ROI indexes 0, 1 and 2, and sync true.
            bool fillSca = false;
            int numRois = _PageMCA.NumberROIs();
            // Despite its name, currentChannel is the array length: 1 for the active ROI, or the
            // ROI count.
            int currentChannel = (onlyActiveRoi) ? 1 : numRois;
            bool sync = !onlyActiveRoi;

            // No ROIs means nothing to send, so the SCA page is left untouched and false is
            // returned.
            if (numRois == 0)
            {
                return false;
            }
            else
            {
                int[] lowerLimits = new int[currentChannel];
                int[] upperLimits = new int[currentChannel];

                if (onlyActiveRoi)
                {
                    fillSca = _PageMCA.GetROI(ref lowerLimits[0], ref upperLimits[0]);
                }
                else
                {
                    for (int i = 0; i < currentChannel; i++)
                    {
                        // fillSca ends up holding the result of the last GetROI call in the loop.
                        fillSca = _PageMCA.GetROI(ref lowerLimits[i], ref upperLimits[i], i);
                    }

                }

                if (fillSca)
                {
                    // sync is the inverse of onlyActiveRoi, so it is true only for the all-ROI
                    // request.
                    fillSca = _PageSCA.InsertScas(lowerLimits, upperLimits, sync);
                }
            }

            return fillSca;
        }
        #endregion

        /// <summary>
        /// Adds or removes the bias scan graph page. Its two save menu items and separator follow
        /// the board's STJ support on every call.
        /// </summary>
        private void SetBiasScanPageVisibility(bool visible)
        {
            bool exists = (_PageBiasScan != null);
            if (visible && !exists)
            {
                _PageBiasScan = new PageStjBiasScan(_Handel);
                AddGraphPage(_PageBiasScan);
            }
            else if (!visible & exists)
            {
                RemoveGraphPage(_PageBiasScan);

                _PageBiasScan = null;
            }

            saveBiasScanDataToolStripMenuItem.Visible = toolStripMenuSeparatorBiasScan.Visible = saveBiasScanDataForAllChannelsToolStripMenuItem.Visible = visible;
        }

        /// <summary>
        /// Adds or removes the baseline page. The baseline open and save menu items follow the
        /// visible flag on every call.
        /// </summary>
        private void SetBaseLinePageVisibility(bool visible)
        {
            bool exists = (_PageBaseline != null);
            if (visible && !exists)
            {
                _PageBaseline = new PageBaseline(_Handel);
                AddGraphPage(_PageBaseline);
            }
            else if (!visible & exists)
            {
                RemoveGraphPage(_PageBaseline);

                _PageBaseline = null;
            }

            mnuFileSaveBaseline.Visible = mnuFileOpenBaseline.Visible = visible;
        }

        /// <summary>
        /// Adds or removes the mapping page together with its three data events.
        /// SetMappingPageOption runs right after creation, so a new page starts with the stored
        /// folder and prefix.
        /// </summary>
        private void SetMappingPageVisibility(bool visible)
        {
            bool exists = (_PageMapping != null);
            if (visible && !exists)
            {
                _PageMapping = new PageMapping(_Handel);
                _PageMapping.DataFilePrefixUpdated += new EventHandler(_PageMapping_DataFilePrefixUpdated);
                _PageMapping.DataFileSaved += new EventHandler(_PageMapping_DataFileSaved);
                _PageMapping.ScaMappingDataUpdated += new EventHandler(_PageMapping_ScaMappingDataUpdated);
                AddGraphPage(_PageMapping);

                SetMappingPageOption();
            }
            else if (!visible & exists)
            {
                _PageMapping.DataFilePrefixUpdated -= new EventHandler(_PageMapping_DataFilePrefixUpdated);
                _PageMapping.DataFileSaved -= new EventHandler(_PageMapping_DataFileSaved);
                _PageMapping.ScaMappingDataUpdated -= new EventHandler(_PageMapping_ScaMappingDataUpdated);

                RemoveGraphPage(_PageMapping);

                _PageMapping = null;
            }

            mnuFileOpenMappingBuffer.Visible = visible;
        }

        /// <summary>
        /// The notification's Tag is the saved file, so clicking the status label opens it.
        /// </summary>
        private void _PageMapping_DataFileSaved(object sender, EventArgs e)
        {
            DisplayNotification("Mapping data saved: " + _PageMapping.DataFile, _PageMapping.DataFile);
        }

        /// <summary>
        /// Each prefix change writes the folder and prefix back to the options, so they survive a
        /// restart.
        /// </summary>
        private void _PageMapping_DataFilePrefixUpdated(object sender, EventArgs e)
        {
            SaveMappingOptions();
        }

        /// <summary>
        /// An empty folder option keeps the page's own default path, and a non-empty one is created
        /// if it does not exist yet. The prefix is applied even when it is empty.
        /// </summary>
        private void SetMappingPageOption()
        {
            if (_PageMapping == null) return;

            string dataFolder = _OptionsForm.GetOption("OPT_MappingDataFolder");
            string dataFilePrefix = _OptionsForm.GetOption("OPT_MappingDataFilePrefix");

            if (dataFolder.Length != 0)
            {
                if (!Directory.Exists(dataFolder))
                {
                    Directory.CreateDirectory(dataFolder);
                }

                _PageMapping.DataFilePath = dataFolder;
            }

            _PageMapping.DataFilePrefix = dataFilePrefix;
        }

        /// <summary>
        /// Reverse of SetMappingPageOption. It is also called from OptionsSave on close and does
        /// nothing without a mapping page.
        /// </summary>
        private void SaveMappingOptions()
        {
            if (_PageMapping == null) return;

            string dataFolder = _PageMapping.DataFilePath;
            string dataFilePrefix = _PageMapping.DataFilePrefix;

            _OptionsForm.SetOption("OPT_MappingDataFolder", dataFolder);
            _OptionsForm.SetOption("OPT_MappingDataFilePrefix", dataFilePrefix);
        }

        private void SetADCPageVisibility()
        {
            // PageFactory picks the ADC page class for the board; the page goes to tab index 1 and
            // needs no extra teardown.
            _PageADC = SetGraphPageVisible(_PageADC,
                () => new PageFactory(_Handel).ADCPage(),
                PageNoop,
                1);
        }
        private void SetCharacterizationPageVisibility(bool visible)
        {
            // The completion handler is attached inside the factory, so every instance has it. The
            // teardown lambda detaches it both from a removed page and from a same-type duplicate
            // that gets discarded.
            _PageCharacterization = SetGraphPageVisible(_PageCharacterization,
                () =>
                {
                    var page = new PageFactory(_Handel).CharacterizationPage();

                    if (page != null)
                    {
                        page.CharacterizationCompleted += new EventHandler<CharacterizationCompletedEventArgs>(_PageCharacterization_CharacterizationCompleted);
                    }

                    return page;
                },
                (PageFalconCharacterization page) =>
                {
                    page.CharacterizationCompleted -= new EventHandler<CharacterizationCompletedEventArgs>(_PageCharacterization_CharacterizationCompleted);
                });
        }

        void _PageCharacterization_CharacterizationCompleted(object sender, CharacterizationCompletedEventArgs e)
        {
            // A finished characterization changes board settings, so the configuration is marked
            // unsaved.
            ToogleSaveStatus(enableSave: true);
        }

        private void SetAcquisitionPageType()
        {
            // Built at tab index 0 through PageFactory with the shared options. The eV-per-bin
            // handler is attached to each new instance and detached from each discarded or removed
            // one.
            _PageAcquisition = SetConfigPageVisible(_PageAcquisition,
                () =>
                {
                    var page = new PageFactory(_Handel).AcquisitionPage(_OptionsForm);
                    page.EvPerBinUpated += new EventHandler<HandelAcqValEventArgs>(_PageAcquisition_EvPerBinUpated);

                    return page;
                }, 
                (page) =>
                {
                    page.EvPerBinUpated -= new EventHandler<HandelAcqValEventArgs>(_PageAcquisition_EvPerBinUpated);
                },
                0);
        }

        private void SetDetectorPageType()
        {
            // The detector page type comes from PageFactory. Its characterize request is wired
            // here and unwired on removal or discard.
            _PageDetector = SetConfigPageVisible<PageDetectorBase>(_PageDetector,
                () =>
                {
                    var page = new PageFactory(_Handel).DetectorPage(_OptionsForm);
                    page.CharacterizeRequested += new EventHandler(_PageDetector_CharacterizeRequested);

                    return page;
                },
                (page) =>
                {
                    page.CharacterizeRequested -= new EventHandler(_PageDetector_CharacterizeRequested);
                });
        }

        /// <summary>
        /// Switches to the characterization tab and starts it, only while Handel is Ready;
        /// otherwise the request is dropped.
        /// </summary>
        void _PageDetector_CharacterizeRequested(object sender, EventArgs e)
        {
            if (_Handel.Ready)
            {
                tabGraph.SelectedTab = (TabPage)_PageCharacterization.Parent;
                _PageCharacterization.Start();
            }
        }

        /// <summary>
        /// Passes the new eV-per-bin value to every graph page that scales its x axis by it; pages
        /// the board lacks are skipped.
        /// </summary>
        void _PageAcquisition_EvPerBinUpated(object sender, HandelAcqValEventArgs e)
        {
            if (_PageMCA != null) _PageMCA.SetBinWidth(e.AcquisitionValue);
            if (_PageSCA != null) _PageSCA.SetBinWidth(e.AcquisitionValue);
            if (_PageBaseline != null) _PageBaseline.SetBinWidth(e.AcquisitionValue);
            if (_PageMapping != null) _PageMapping.SetBinWidth(e.AcquisitionValue);
        }

        private void ShowHandelLog()
        {
            // Restores a minimized log window first, then either shows it or brings it to the
            // front.
            if (_LogWindow.WindowState == FormWindowState.Minimized)
                _LogWindow.WindowState = FormWindowState.Normal;

            if (!_LogWindow.Visible)
                _LogWindow.Show();
            else
                _LogWindow.BringToFront();
        }

        /// <summary>
        /// Creates the hidden log window and hooks the Handel events before any connection, then
        /// checks the library. On a failed DLL check or an empty version string it closes the
        /// splash screen, reports the error and returns false, and FMain_Load then closes the form.
        /// </summary>
        private bool InitHandel()
        {
            _LogWindow = new LogWindow();
            _LogWindow.Icon = this.Icon;
            _LogWindow.Visible = false;

            // Hiding the log window hands focus back to the main form.
            _LogWindow.VisibleChanged += delegate(object sender, EventArgs e)
            {
                if (!((Form)sender).Visible)
                {
                    this.Activate();
                }
            };

            // Two tabs: the application log and the Handel log, read from LogFileHelper paths.
            _LogWindow.AddTab(LogFileHelper.AppLogFile, "ProSpect");
            _LogWindow.AddTab(LogFileHelper.HandelLogFile, "Handel");

            log.Info("Connecting to Handel");

            _Handel.StatusChanged += new EventHandler<HandelStatusChangeEventArgs>(_Handel_StatusChanged);
            _Handel.AcquisitionValueUpdated += new EventHandler<HandelAcqValEventArgs>(_Handel_AcquisitionValueUpdated);
            _Handel.Channels.ChannelUpdated += new EventHandler(_Handel_ChannelUpdated);
            // A module change can switch firmware files, so the firmware label is refreshed.
            _Handel.Channels.ModuleUpdated += delegate { UpdateFddPath(); };

            // Short-circuit order means GetVersion is called only after IsValidDll returns true.
            if (!HandelWrap.IsValidDll() || _Handel.GetVersion().Length == 0)
            {
                var ex = new HandelException("Cannot find a valid handel.dll in the application path.");
                log.Errorf("Unable to get a valid version string from handel.dll", ex);
                SplashScreen.CloseForm();
                ShowException(ex);
                return false;
            }

            return true;
        }

        private void ShowHandelException(HandelException ex)
        {
            log.Error("Handel Exception", ex);
            ShowException(ex);
        }

        /// <summary>
        /// Tries to save a local error report and to send one, with the app log and a size-limited
        /// copy of the Handel log attached. If any step throws, it shows a message box instead,
        /// with the support contact and at most the first 2000 characters of the exception text,
        /// and logs the reporting failure.
        /// </summary>
        private void ShowException(Exception ex)
        {
            try
            {
                int kilobyte = 1024;
                // 1024 × 1024 = 1,048,576 bytes is the size limit passed to ShortenFile for the
                // Handel log copy.
                int maxSizeAllowedDueToFogBugzLimit = kilobyte * kilobyte; //1MB limit
                var placeHolderFileName = FogBugz.ShortenFile(LogFileHelper.HandelLogFile, maxSizeAllowedDueToFogBugzLimit);
                var files = new List<string> { LogFileHelper.AppLogFile, placeHolderFileName };

                ErrorReporting.SaveReport(ex, files);

                string resultPath = FogBugz.SendReport(
                    "ProSpect",
                    "Bug Report",
                    ex,
                    new Rectangle(this.Left, this.Top, this.Width, this.Height),
                    files,
                    this);

                // The shortened copy is removed only after a send that did not throw; on an
                // exception control jumps to the catch before this line.
                File.Delete(placeHolderFileName);

                log.Info("From Fogbugz.cs: " + resultPath);
            }
            catch (Exception reportException)
            {
                string fullMessage = ex.ToString();
                // Example: a 5000-character exception text is cut to its first 2000 characters,
                // while a 300-character one is shown whole.
                MessageBox.Show(
                    string.Format("An unexpected error occurred. Please contact QUARONIX at {0}."
                        + "\r\nPress CTRL+C to copy the text of this error message.\r\n\r\n{1}",
                        AssemblyHelpers.SupportEmail,
                        fullMessage.Substring(0, Math.Min(fullMessage.Length, 2000))),
                    "Error in " + AssemblyHelpers.Product);
                log.Error("Error showing exception", reportException);
            }
        }

        private void _Handel_AcquisitionValueUpdated(object sender, HandelAcqValEventArgs e)
        {
            // Only names registered by InitStatusBar update a label; all other acquisition values
            // are ignored here.
            if (_StatusBarAcqs.ContainsKey(e.AcquisitionName))
            {
                _StatusBarAcqs[e.AcquisitionName].Update(e.AcquisitionValue);
            }
        }

        private void _Handel_ChannelUpdated(object sender, EventArgs e)
        {
            // Serial number and clock speed are re-read after a channel change, but not while
            // disconnected or in Error.
            if (_Handel.Connected && _Handel.CurrentStatus != HandelStatus.Error)
            {
                UpdateSerialNumber();
                UpdateClockSpeed();
            }
        }

        /// <summary>
        /// Runs after each ini load and before the system starts. It sets the title and board
        /// label, picks the acquisition-value labels, lays out the configuration tabs for one or
        /// many channels, drops a stale DSP editor and shows only the save and tool menus the board
        /// supports.
        /// </summary>
        private void InitUiAfterConfloaded()
        {
            this.Text = SysUtilities.AppFullName;
            // Example: with configuration "lab", the title becomes the application's full name
            // followed by "-lab".
            if (!string.IsNullOrEmpty(SysUtilities.Configuration))
            {
                this.Text += "-" + SysUtilities.Configuration;
            }

            toolStripStatusLabelBoardType.Text = _Handel.Board.ProductName;
            InitStatusBar();

            // Allow screen to repainted before closing splash screen
            Application.DoEvents();

            Win32API.LockWindow(this.Handle);
            try
            {
                // With the designer sizes (selector top 27, height 55, status bar top 706),
                // multi-channel gives the tabs top 27+55+4 = 86 and height 706-27-55-8 = 616.
                // Single channel hides the selector and gives top 27 and height 706-27-4 = 675.
                int visualOffset = 4;
                if (_Handel.IsMultiChannel)
                {
                    tabSS.Height = stbStatus.Top - channelSelector.Top - channelSelector.Height - (2 * visualOffset);
                    tabSS.Top = channelSelector.Height + channelSelector.Top + visualOffset;
                    channelSelector.Visible = true;
                }
                else
                {
                    channelSelector.Visible = false;
                    tabSS.Height = stbStatus.Top - channelSelector.Top - visualOffset;
                    tabSS.Top = channelSelector.Top;
                }

                // The anchor is set again after moving the tabs, so they keep stretching with the
                // form's height.
                tabSS.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            }
            finally
            {
                Win32API.UnlockWindow();
            }

            // Allow screen to repainted before closing splash screen
            Application.DoEvents();

            // An open DSP editor belongs to the previous connection, so it is closed and dropped;
            // the next menu click builds a fresh one.
            if (_DSPParameters != null)
            {
                if (_DSPParameters.Visible)
                    _DSPParameters.Close();

                _DSPParameters = null;
            }

            // The save menu items, their separator and the need-save indicator are shown only on
            // boards whose Board.NeedsSaveIni is set.
            mnuFileSaveConfiguration.Visible =
                mnuFileSaveConfigurationAs.Visible =
                toolStripMenuSeparatorSaveConfiguration.Visible =
                toolStripStatusLabelNeedSave.Visible = _Handel.Board.NeedsSaveIni;
            mnuToolsBoardInfo.Visible = _Handel.Board.SupportsBoardInfo;
            mnuToolsDSPParameters.Visible = _Handel.Board.SupportsDspParameters;
        }

        private void InitFormAfterConnection()
        {
            // SetupPages runs first, so the tab checks below see the pages for the current board.
            SetupPages();
            UpdateSerialNumber();
            UpdateClockSpeed();

            // Switch to mapping.
            if (_Handel.Board.SupportsMapping)
            {
                // In mapping mode, a selected MCA or gain match tab is moved to the mapping tab.
                // Outside mapping mode, a selected mapping tab is moved back to MCA.
                bool needToShowMapping = _Handel.IsMappingMode && 
                    (tabGraph.SelectedTab == _PageMCA.Parent || (_PageGainMatch != null && tabGraph.SelectedTab == _PageGainMatch.Parent));
                bool needToShowMCA = !_Handel.IsMappingMode && (_PageMapping != null &&tabGraph.SelectedTab == _PageMapping.Parent);

                if (needToShowMapping && _PageMapping != null)
                {
                    tabGraph.SelectTab((TabPage)_PageMapping.Parent);
                }
                else if (needToShowMCA)
                {
                    tabGraph.SelectTab((TabPage)_PageMCA.Parent);
                }
            }
        }

        private void UpdateSerialNumber()
        {
            // The serial label is shown only when the board supports serial numbers and returns a
            // non-empty one; the text gets a leading space.
            string serialNumer = null;

            if (_Handel.Board.SupportsSerialNumber)
            {
                serialNumer = _Handel.SerialNumber;
            }

            bool show = !string.IsNullOrEmpty(serialNumer);
            toolStripStatusLabelSerialNumber.Visible = show;
            if (show) toolStripStatusLabelSerialNumber.Text = " " + serialNumer;
        }

        private void UpdateClockSpeed()
            {
            // The value returned here is discarded; the clock label changes only through
            // _Handel_AcquisitionValueUpdated under the clock_speed key.
            if (_Handel.Board.SupportsClockSpeed)
            {
                _Handel.GetAcquisitionValue("clock_speed");
            }
        }

        private void UpdateFddPath()
        {
            // Shown only for boards with Board.NeedsFdd. The Tag keeps the full firmware path for
            // the click handler, while the label shows just the file name.
            toolStripStatusLabelFddPath.Visible = _Handel.Board.NeedsFdd;
            if (_Handel.Board.NeedsFdd)
            {
                toolStripStatusLabelFddPath.Tag = _Handel.FddPath;
                toolStripStatusLabelFddPath.Text = Path.GetFileName(_Handel.FddPath);
                toolStripStatusLabelFddPath.ToolTipText = string.Format("{0}{1}{2}", "Firmware file, click to open folder", Environment.NewLine, _Handel.FddPath);
            }
        }

        /// <summary>
        /// Builds the acquisition-value label set for the current board, hides every label in the
        /// old set, then shows the new ones. For example, a board that is not UDXP but supports
        /// clock speed ends up with one entry, clock_speed, and only the Clock label visible.
        /// </summary>
        private void InitStatusBar()
        {
            var requestedLabels = new Dictionary<string, StatusBarAcqValContext>();

            if (_Handel.Board.IsUdxp)
            {
                requestedLabels.Add("genset", new StatusBarAcqValContext("GENSET: {0}", toolStripStatusLabelGenset));
                requestedLabels.Add("parset", new StatusBarAcqValContext("PARSET: {0}", toolStripStatusLabelParset));
                requestedLabels.Add("fippi", new StatusBarAcqValContext("FiPPI: {0}", toolStripStatusLabelFippi));
            }

            if (_Handel.Board.SupportsClockSpeed)
            {
                requestedLabels.Add("clock_speed", new StatusBarAcqValContext("Clock: {0} MHz", toolStripStatusLabelClockSpeed));
            }

            // The old labels are hidden first, so a label used by the previous board but not by
            // this one disappears.
            foreach (var s in _StatusBarAcqs.Values)
            {
                s.Label.Visible = false;
            }

            _StatusBarAcqs = requestedLabels;

            foreach (var kvp in _StatusBarAcqs)
            {
                kvp.Value.Label.Visible = true;
            }
        }

        private bool StatusChanged(HandelStatus newStatus, HandelStatus oldStatus)
        {
            // A status counts as changed when it differs from the old one, or when it is
            // Stopped. That means a repeated disconnect is always handled. A Running to Busy step is
            // never treated as a change, so a running acquisition keeps its run label and LED.
            // Examples: Ready to Ready gives false, Stopped to Stopped gives true, Running to Busy
            // gives false, Busy to Running gives true.
            return (newStatus != oldStatus || newStatus == HandelStatus.Stopped) &&
                    (oldStatus != HandelStatus.Running || newStatus != HandelStatus.Busy);
        }

        /// <summary>
        /// Both start paths call this right after LoadIniFile succeeds and before StartSystem, so
        /// the UI follows the new ini even if the start itself fails.
        /// </summary>
        private void HandelConfLoaded()
        {
            SetIniFileLabel(_Handel.IniFile);
            InitUiAfterConfloaded();
            UpdateFddPath();

            if (this.Visible)
                this.BringToFront();
        }

        private void SetIniFileLabel(string fileName)
        {
            // The Tag keeps the full path for the click handler, the text shows only the file
            // name, and the tooltip adds the full path on a second line.
            toolStripStatusLabelIniPath.Tag = fileName;
            toolStripStatusLabelIniPath.Text = Path.GetFileName(fileName);
            toolStripStatusLabelIniPath.ToolTipText = string.Format("{0}{1}{2}", "Configuration file path, click to open in editor", Environment.NewLine, fileName);
        }

        private void _Handel_StatusChanged(object sender, HandelStatusChangeEventArgs statusChangeInfo)
        {
            // The handel callback occurs from a different thread.  Need to
            // use BeginInvoke to do UI updates.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<HandelStatusChangeEventArgs>(_Handel_StatusChanged), new object[] { sender, statusChangeInfo });
                return;
            }

            // After the filter below, each case sets the status text and the LED. Then
            // ToggleControls and ToggleMappingTabs run for every accepted status.
            HandelStatus newStatus = statusChangeInfo.NewStatus;
            HandelStatus oldStatus = statusChangeInfo.OldStatus;

            // Not really a change, ignore it
            if (!StatusChanged(newStatus, oldStatus))
                return;

            switch (newStatus)
            {
                // A disconnect also turns off the need-save indicator.
                case HandelStatus.Stopped:
                    log.Info("Disconnected from Handel");
                    toolStripStatusLabelOpStatus.Text = "Disconnected";
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_WARN);
                    ToogleSaveStatus(enableSave: false);
                    break;

                case HandelStatus.Ready:
                    // Saving all channels is allowed only while the MCA tab is the selected graph
                    // tab.
                    mnuFileSaveMcaAllChannels.Enabled = IsPageActive(_PageMCA);
                    toolStripStatusLabelOpStatus.Text = "Ready";
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_GOOD);

                    //specific 'else' action cannot be performed w/o falling w/o falling through to ToggleControls(), therefore 'if'
                    if (oldStatus == HandelStatus.Startingup)
                        InitFormAfterConnection();  //when previously connecting to handel, need to init the form
                    // Coming back from a run unlocks the DSP editor that the Running case locked.
                    if (oldStatus == HandelStatus.Running)
                        ToggleDSPAvailability(true);
                    break;

                case HandelStatus.Busy:
                    // Busy only changes the LED; the status text keeps the previous state's
                    // wording.
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_BUSY);
                    break;

                // Mapping locks DSP access and disables saving all channels until Ready comes
                // back.
                case HandelStatus.Mapping:
                    toolStripStatusLabelOpStatus.Text = "Mapping started";
                    ToggleDSPAvailability(false);
                    mnuFileSaveMcaAllChannels.Enabled = false;
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_BUSY);
                    break;

                case HandelStatus.Running:
                    // The run label and the DSP lock change only on a fresh start from Ready. Other
                    // routes into RUN just keep the menu and LED updates below.
                    if (oldStatus == HandelStatus.Ready)
                    {
                        if (_PageMCA != null && _PageMCA.IsPresetRun)
                        {
                            toolStripStatusLabelOpStatus.Text = "Preset Run";
                        }
                        else
                        {
                            toolStripStatusLabelOpStatus.Text = "Run started";
                        }

                        ToggleDSPAvailability(false);
                    }

                    // Menu and LED updates happen on every accepted entry into Running, whatever
                    // the previous state.
                    mnuFileSaveMcaAllChannels.Enabled = false;
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_BUSY);
                    break;

                case HandelStatus.SpecialRun:
                    toolStripStatusLabelOpStatus.Text = "Special Run";
                    mnuFileSaveMcaAllChannels.Enabled = false;
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_BUSY);
                    break;

                case HandelStatus.Startingup:
                    toolStripStatusLabelOpStatus.Text = "Starting System";
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_BUSY);
                    // Processing messages lets the "Starting System" text and the LED paint while
                    // startup goes on.
                    Application.DoEvents();
                    break;

                case HandelStatus.Error:
                    toolStripStatusLabelOpStatus.Text = "Error";
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_WARN);
                    // An error that ends a run unlocks DSP access again, as Ready does.
                    if (oldStatus == HandelStatus.Running)
                        ToggleDSPAvailability(true);
                    break;

                case HandelStatus.Switching:
                    toolStripStatusLabelOpStatus.Text = "Switching Mode";
                    LED.SwitchOn(LedDisplay.QuaronixLedState.XLED_BUSY);
                    break;
            }

            // Toggle the accessibility of the controls                
            ToggleControls(newStatus);

            // Hide mapping/MCA tabs when acquisition is running on
            // the other one.
            ToggleMappingTabs(newStatus, oldStatus);
        }

        private void ToggleDSPAvailability(bool isAvailable)
        {
            // Runs only on boards with Board.NeedsIoPriority set; on others the menu item and the
            // editor are left as they are.
            if (!_Handel.Board.NeedsIoPriority) return;

            mnuToolsDSPParameters.Enabled = isAvailable;

            if (_DSPParameters != null)
            {
                // An open editor stops its updates while locked, and resumes them when unlocked.
                _DSPParameters.DisableUpdate = !isAvailable;
            }
        }

        private void mnuToolsBoardInfo_Click(object sender, EventArgs e)
        {
            // Does nothing while disconnected. Otherwise it reuses a live board info window or
            // builds a new one that reports Handel errors through this form.
            if (!_Handel.Connected) return;

            if (_BoardInfo == null || _BoardInfo.IsDisposed)
            {
                _BoardInfo = new FBoardInfo(_Handel);
                _BoardInfo.Icon = this.Icon;

                _BoardInfo.OnHandelException += new EventHandler<HandelExceptionEventArgs>(page_ShowHandelException);                
                _BoardInfo.FormClosed += delegate
                {
                    this.Activate();
                };

                _BoardInfo.Show();
            }
            else
            {
                // An existing window is restored if minimized and brought forward instead of being
                // rebuilt.
                if (_BoardInfo.WindowState == FormWindowState.Minimized)
                    _BoardInfo.WindowState = FormWindowState.Normal;

                _BoardInfo.BringToFront();
            }
        }

        private void mnuToolsDiagnostics_Click(object sender, EventArgs e)
        {
            ShowHandelLog();
        }

        private void mnuToolsDSPParameters_Click(object sender, EventArgs e)
        {
            if (!_Handel.Connected) return;

            if (_DSPParameters == null || _DSPParameters.IsDisposed)
            {
                _DSPParameters = new DSPParametersEditor(_Handel);
                _DSPParameters.Icon = this.Icon;
                _DSPParameters.FormClosed += delegate
                {
                    this.Activate();
                };
                // The editor's auto update follows the OPT_AutoUpdateDSP option; the channel
                // selector is shown only for multi-channel systems.
                _DSPParameters.DisableAutoUpdate = !_OptionsForm.GetOptionBool("OPT_AutoUpdateDSP");
                _DSPParameters.ChannelSelectVisible = _Handel.IsMultiChannel;
                _DSPParameters.Show();
            }
            else
            {
                if (_DSPParameters.WindowState == FormWindowState.Minimized)
                    _DSPParameters.WindowState = FormWindowState.Normal;

                _DSPParameters.BringToFront();
            }

            // With auto update off, the editor is refreshed by hand on each menu click, for both
            // new and reused windows.
            if (_DSPParameters.DisableAutoUpdate)
            {
                _DSPParameters.UpdateDSPParameters();
            }
        }

        private void mnuToolsOptions_Click(object sender, EventArgs e)
        {
            // After the options dialog closes, every setting that depends on options is applied
            // again.
            _OptionsForm.ShowOptions(this);
            SetTimerOption();
            SetGraphOption();
            SetMappingPageOption();
            if (_DSPParameters != null)
                _DSPParameters.DisableAutoUpdate = !_OptionsForm.GetOptionBool("OPT_AutoUpdateDSP");
        }

        private void SetTimerOption()
        {
            // Each interval is applied only when the stored text is numeric and its page exists;
            // otherwise the page keeps its current interval.
            string timer = _OptionsForm.GetOption("OPT_UpdateTimerInterval");
            if (SysUtilities.IsNumeric(timer) && _PageMCA != null)
            {
                _PageMCA.TimerInterval = int.Parse(timer);
            }

            string mappingTimer = _OptionsForm.GetOption("OPT_MappingTimerInterval");
            if (SysUtilities.IsNumeric(mappingTimer) && _PageMapping != null)
        {
                _PageMapping.TimerInterval = int.Parse(mappingTimer);
        }
        }

        private void SetGraphOption()
        {
            // Help text is turned on or off for the spectrum of every graph page in tabGraph.
            bool disableHelpText = !_OptionsForm.GetOptionBool("OPT_EnableHelpText");

            foreach (TabPage page in tabGraph.TabPages)
            {
                foreach (Control childControl in page.Controls)
                {
                    if (childControl is GraphPage)
                    {
                        ((GraphPage)childControl).Spectrum.DisableHelpText = disableHelpText;
                    }
                }
            }
        }

        private void mnuFileLoadConfiguration_Click(object sender, EventArgs e)
        {
            string iniFile = AskNewConfigFile();

            // An empty result means the user cancelled or declined to stop Handel, so nothing is
            // restarted.
            if (iniFile.Length > 0)
                StartSystem(iniFile);
        }

        /// <summary>
        /// Returns the chosen ini path, or an empty string when Handel is busy and the user
        /// declines, or when the dialog is cancelled. The dialog opens in the current ini's folder,
        /// or in the application's doc folder when no ini is loaded.
        /// </summary>
        private string AskNewConfigFile()
        {
            string iniFile = string.Empty;

            // CheckHandelReady is asked only when Handel is not Ready; when the user agrees, it
            // may stop runs in progress.
            if (!_Handel.Ready && !CheckHandelReady("load new configuration file"))
                return string.Empty;

            cdgFileOpen.Title = "Open Configuration File";
            cdgFileOpen.Filter = "Configuration files (*.ini)|*.ini";

            if (!string.IsNullOrEmpty(_Handel.IniFile))
            {
                cdgFileOpen.FileName = Path.GetFileName(_Handel.IniFile);
                cdgFileOpen.InitialDirectory = Path.GetDirectoryName(_Handel.IniFile);
            }
            else
            {
                cdgFileOpen.FileName = null;
                cdgFileOpen.InitialDirectory = Path.Combine(SysUtilities.AppPath, "doc");
            }

            if (cdgFileOpen.ShowDialog() == DialogResult.OK)
            {
                iniFile = cdgFileOpen.FileName;
            }

            return iniFile;
        }

        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            // The dialog is disposed when the using block ends. Extra version lines are added only
            // if Handel can talk to the board.
            using (FAbout about = new FAbout(_Handel.Board.ProductName, _Handel.GetVersion(), _Handel.FirmwareVersion))
            {
                about.Icon = this.Icon;

                // The USB version is read only over a usb2 interface and only when HandelUdxp
                // reports support for it.
                bool needUsbVersion = (_Handel.BoardInterface == "usb2" && HandelUdxp.SupportsUsbVersion(_Handel));

                if (_Handel.CanTalk && needUsbVersion)
                {
                    about.AppendInfo(GetUsbVersion());
                }

                if (_Handel.CanTalk && _Handel.Board.SupportsCpldAndFpgaVersions)
                {
                    about.AppendInfo(GetCpldAndFpgaVersions());
                } 

                about.ShowDialog(this);
            }
        }

        /// <summary>
        /// Reads two version registers through board operations and formats them in hexadecimal.
        /// The first placeholder uses X and the second x, so values 0x1A and 0x2B print as "0x1A"
        /// and "0x2b".
        /// </summary>
        private string GetCpldAndFpgaVersions()
        {
            uint cpldVersion = 0;
            uint fpgaVersion = 0;
            string currentMessage;

            _Handel.BoardOperation("get_cvr", ref cpldVersion);
            _Handel.BoardOperation("get_svr", ref fpgaVersion);

            currentMessage = String.Format("CPLD Version:\t\t0x{0:X}\r\nSystem FPGA Version:\t0x{1:x}\r\n",
                                          cpldVersion, fpgaVersion);
            return currentMessage;
        }

        /// <summary>
        /// Unpacks the 32-bit USB version: bits 31–24, 23–16 and 7–0 become the three dotted parts,
        /// and bits 15–8 are not shown. For example, 0x01020304 gives "1.2.4".
        /// </summary>
        private string GetUsbVersion()
        {
            uint usbVersion = 0;
            _Handel.BoardOperation("get_usb_version", ref usbVersion);

            uint HiByte_first2byte = (usbVersion >> 24) & 0xFF;
            uint LoByte_first2byte = (usbVersion >> 16) & 0xFF;
            uint LoByte__last2byte = (usbVersion & 0xFF);

            string strUsbVersion = HiByte_first2byte.ToString() + "." +
                LoByte_first2byte.ToString() + "." +
                LoByte__last2byte.ToString();

            return String.Format("USB Version:\t\t{0}\r\n", strUsbVersion);
        }

        private void mnuFileExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mnuFileSaveConfiguration_Click(object sender, EventArgs e)
        {
            SaveConfiguration(_Handel.IniFile);
        }

        private void mnuFileSaveConfigurationAs_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current ini file's name and folder.
            cdgFileSave.Title = "Save Configuration File As...";

            cdgFileSave.FileName = Path.GetFileName(_Handel.IniFile);
            cdgFileSave.InitialDirectory = Path.GetDirectoryName(_Handel.IniFile);

            cdgFileSave.Filter = "Configuration files (*.ini)|*.ini";

            if (cdgFileSave.ShowDialog() == DialogResult.OK)
            {
                string fileName = cdgFileSave.FileName;
                
                if (fileName.Length == 0) 
                    return;

                // After SaveConfiguration, the chosen file becomes Handel's current ini file and
                // the path shown in the status bar.
                try
                {
                    SaveConfiguration(fileName);
                    _Handel.IniFile = fileName;
                    SetIniFileLabel(fileName);
                }
                catch (HandelException ex)
                {
                    ShowHandelException(ex);
                }
            }
        }

        private void mnuFileRestartSystem_Click(object sender, EventArgs e)
        {
            // Restarting needs Handel Ready, or the user's agreement to stop what is running.
            if (!_Handel.Ready && !CheckHandelReady("restart system"))
                return;

            // Remembers the active channel so the selector can return to it after the restart; 0
            // is used when not connected.
            int selectedChannelIndex = (_Handel.Connected) ? _Handel.Channels.ActiveIndex : 0;

            StartSystem(_Handel.IniFile);

            if (_Handel.Connected)
                channelSelector.ChangeChannel(selectedChannelIndex);
        }

#region Open and Save data files
        private void mnuFileSaveMCAData_Click(object sender, EventArgs e)
        {
            SaveSpectrum(_PageMCA);
        }
        private void mnuFileSaveTrace_Click(object sender, EventArgs e)
        {
            SaveSpectrum(_PageADC);            
        }
        private void mnuFileSaveBaseline_Click(object sender, EventArgs e)
        {
            SaveSpectrum(_PageBaseline);
        }

        private void mnuFileOpenMCAData_Click(object sender, EventArgs e)
        {
            OpenSpectrum(_PageMCA);
        }
        private void mnuFileOpenTrace_Click(object sender, EventArgs e)
        {
            OpenSpectrum(_PageADC);
        }
        private void mnuFileOpenBaseline_Click(object sender, EventArgs e)
        {
            OpenSpectrum(_PageBaseline);
        }
        
        private void mnuFileOpenMappingBuffer_Click(object sender, EventArgs e)
        {
            OpenSpectrum(_PageMapping);
        }

        private void mnuFileOpenSCA_Click(object sender, EventArgs e)
        {
            // Requires Ready; in any other state the menu click is ignored.
            if (!_Handel.Ready) return;
            
            string fileName = PromptFileName(true, PageSCA.FileSuffix, PageSCA.FileDescription);
            if (fileName == null)
                return;

            try
            {
                _PageSCA.OpenScaLimits(fileName);
                DisplayNotification("Opened SCA limits from: " + fileName, fileName);
            }
            catch (System.IO.IOException ex)
			{
				log.Error("IO Exception opening SCA file", ex);
				ShowException(ex);
			}
            catch (HandelException ex)
			{
				ShowHandelException(ex);
			}
        }
        private void mnuFileSaveSCA_Click(object sender, EventArgs e)
        {
            if (!_Handel.Ready) return;

            string filePath = PromptFileName(false, PageSCA.FileSuffix, PageSCA.FileDescription);
            if (filePath == null)
                return;

            // The SCA file reuses the MCA page's x-axis increment and adds the MCA statistics
            // after the shared header.
            StringBuilder header = GetHeader(PageSCA.FileDescription, _PageMCA.Spectrum.XAxisInc);
            header.Append(_PageMCA.StatisticsData);

            try
            {
                _PageSCA.SaveScaData(header, filePath);
                DisplayNotification("Saved SCA data to: " + filePath, filePath);
            }
            catch (System.IO.IOException ex)
            {
                log.Error("IO Exception saving SCA file", ex);
                ShowException(ex);
            }
            catch (HandelException ex)
            {
                ShowHandelException(ex);
            }
        }

        private void mnuFileSaveMcaAllChannels_Click(object sender, EventArgs e)
        {
            SaveSpectrumAllChannels(_PageMCA);
        }

        /// <summary>
        /// Asks for a path, builds the shared header from the page's description and x-axis
        /// increment, saves, and shows a clickable notification. IO errors are logged and reported;
        /// a cancelled dialog does nothing.
        /// </summary>
        private void SaveSpectrum(GraphPage graphPage)
        {
            string filePath = PromptFileName(false, graphPage.FileSuffix, graphPage.FileDescription);
            if (filePath == null)
                return;

            StringBuilder header = GetHeader(graphPage.FileDescription, graphPage.Spectrum.XAxisInc);

            try
            {
                graphPage.SaveSpectrum(header, filePath);
                DisplayNotification("Saved " + graphPage.FileDescription + " to: " + filePath, filePath);
            }
            catch (System.IO.IOException ex)
            {
                log.Error("IO Exception saving spectrum", ex);
                ShowException(ex);
            }
        }

        /// <summary>
        /// Uses the designer's open or save dialog and returns null on cancel. For description
        /// "MCA" and suffix "mca" the filter is "MCA files (*.mca)|*.mca". Picking C:\data\run1.mca
        /// stores folder C:\data and name run1 for the next dialog.
        /// </summary>
        private string PromptFileName(bool open, string fileSuffix, string fileDescription)
        {
            FileDialog dlg = (open) ? (FileDialog)cdgFileOpen : cdgFileSave;

            dlg.Title = "Save " + fileDescription + " File As...";
            dlg.Filter = fileDescription + " files (*." + fileSuffix + ")|*." + fileSuffix;
            dlg.InitialDirectory = _DataSavePath;
            dlg.FileName = _DataSaveName;

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            string filePath = dlg.FileName;

            _DataSavePath = Path.GetDirectoryName(filePath);
            _DataSaveName = Path.GetFileNameWithoutExtension(filePath);

            return filePath;
        }

        /// <summary>
        /// Builds the "key = value" header shared by all exports. It starts with "File Version =
        /// 2", then a line with the description and the generating application, user fields from
        /// options, the date (weekday, short month, day, year), the x-axis increment, board, serial
        /// and active channel alias, followed by the detector and acquisition values.
        /// </summary>
        private StringBuilder GetHeader(string fileDescription, double xAxisInc)
        {
            StringBuilder header = new StringBuilder();
            header.AppendLine("File Version = " + EXPORT_FILE_VERSION);
            header.AppendFormat("{0} = <Generated by {1}>\r\n", fileDescription, SysUtilities.AppFullName);

            const string FILE_FIELD_PATTERN = "{0} = {1}\r\n";
            header.AppendFormat(FILE_FIELD_PATTERN, "Title", _OptionsForm.GetOption("OPT_DataHeaderTitle"));
            header.AppendFormat(FILE_FIELD_PATTERN, "Setup", _OptionsForm.GetOption("OPT_DataHeaderSetup"));
            header.AppendFormat(FILE_FIELD_PATTERN, "Sample", _OptionsForm.GetOption("OPT_DataHeaderSample"));
            header.AppendFormat(FILE_FIELD_PATTERN, "User Name", _OptionsForm.GetOption("OPT_DataHeaderUserName"));
            header.AppendFormat(FILE_FIELD_PATTERN, "Current Date", string.Format("{0:dddd, MMM dd, yyyy}", DateTime.Today));
            header.AppendFormat(FILE_FIELD_PATTERN, SpectrumFile.AxisIncLabel, xAxisInc);
            header.AppendFormat(FILE_FIELD_PATTERN, "Board Type", _Handel.Board.ProductName);

            // Boards without serial numbers get an empty value, since a null argument formats as
            // an empty string.
            header.AppendFormat(FILE_FIELD_PATTERN, "Serial", (_Handel.Board.SupportsSerialNumber) ? _Handel.SerialNumber : null);
            header.AppendFormat(FILE_FIELD_PATTERN, "Channel", _Handel.Channels.ActiveAlias);

            header.Append(_PageDetector.ExportAcquisitionValues());
            header.Append(_PageAcquisition.ExportAcquisitionValues());

            return header;
        }

        private void OpenSpectrum(GraphPage graphPage)
        {
            // Asks for a file, loads it into the page and shows a clickable notification. IO
            // errors are logged and reported; a cancelled dialog does nothing.
            string filePath = PromptFileName(true, graphPage.FileSuffix, graphPage.FileDescription);
            if (filePath == null)
                return;
            
            try
            {
                graphPage.OpenSpectrum(filePath);
                DisplayNotification("Opened " + graphPage.FileDescription + " file: " + filePath, filePath);
            }
            catch (System.IO.IOException ex)
            {
                log.Error("IO Exception opening spectrum", ex);
                ShowException(ex);
            }
        }
#endregion

        private void OptionsSave()
        {
            // Everything is stored under this form's name: the selected tabs, the data folder and
            // the channel skip status, then each page's options.
            SysUtilities.RegStrWrite(this.Name, "tabGraph.SelectedIndex", tabGraph.SelectedIndex.ToString());
            SysUtilities.RegStrWrite(this.Name, "tabSS.SelectedIndex", tabSS.SelectedIndex.ToString());
            SysUtilities.RegStrWrite(this.Name, "_DataSavePath", _DataSavePath);

            SysUtilities.RegStrWrite(this.Name, "_Handel.ChannelSkipStatus", _Handel.Channels.SkipStatus);

            foreach (TabPage page in tabGraph.TabPages)
            {
                foreach (Control childControl in page.Controls)
                {
                    if (childControl is GraphPage)
                    {
                        ((GraphPage)childControl).OptionsSave(this.Name);
                    }
                }
            }

            foreach (TabPage page in tabSS.TabPages)
            {
                foreach (Control childControl in page.Controls)
                {
                    if (childControl is ConfigPage)
                    {
                        ((ConfigPage)childControl).OptionsSave(this.Name);
                    }
                }
            }

            // The mapping folder and prefix go into the options form, not the per-form settings.
            SaveMappingOptions();
            channelSelector.OptionsSave();
        }

        private void OptionsGet()
        {
            // Non-numeric or negative tab indexes are ignored. An empty stored data path falls
            // back to the user application data folder.
            string setting = string.Empty;

            setting = SysUtilities.RegStrRead(this.Name, "tabGraph.SelectedIndex");
            if (SysUtilities.IsNumeric(setting))
            {
                int tab = int.Parse(setting);
                if (tab >= 0)
                {
                    tabGraph.SelectedIndex = tab;
                }
            }

            setting = SysUtilities.RegStrRead(this.Name, "tabSS.SelectedIndex");
            if (SysUtilities.IsNumeric(setting))
            {
                int tab = int.Parse(setting);
                if (tab >= 0)
                {
                    tabSS.SelectedIndex = tab;
                }
            }

            setting = SysUtilities.RegStrRead(this.Name, "_DataSavePath");
            _DataSavePath = (setting.Length == 0) ? SysUtilities.UserAppDataPathWithoutVersion : setting;

            setting = SysUtilities.RegStrRead(this.Name, "_Handel.ChannelSkipStatus");
            // An empty stored skip status leaves the channel defaults unchanged.
            if (setting.Length > 0) _Handel.Channels.SkipStatus = setting;

            channelSelector.OptionsGet();
        }

        #region Form Closing
        private void FMain_Load(object sender, EventArgs e)
        {
            // The first argument after the program path is the initial ini file; with no argument
            // an empty name is passed on.
            string[] c = Environment.GetCommandLineArgs();
            string initialConfig = string.Empty;
            if (c.Length > 1)
            {
                initialConfig = c[1];
            }
            bool handelGood = InitHandel();
            // The start is tried only when the library check passed; StartSysemWithRetry keeps
            // asking for another ini until it succeeds or the user gives up.
            bool systemStarted = handelGood && StartSysemWithRetry(initialConfig);
            if (!systemStarted)
            {
                // On failure the form is minimized and closed through the message queue, and
                // _IsLoading stays true so closing skips saving.
                this.WindowState = FormWindowState.Minimized;
                // Closed once shown: Mono would go on showing a form closed inside Load.
                this.BeginInvoke(new MethodInvoker(this.Close));
                return;
            }

            // The shared close handler is registered only after a successful start.
            this.FormClosing += new FormClosingEventHandler(SysUtilities.FormClose);

            SysUtilities.FormLoad(sender, e);

            OptionsGet();

            SplashScreen.CloseForm();

            this.Cursor = Cursors.Default;

            // From here on, closing saves options and asks the usual questions.
            _IsLoading = false;
        }

        /// <summary>
        /// Does nothing while loading. Otherwise it saves the UI options, offers to save an unsaved
        /// configuration, and then, only if CheckHandelReady agrees, closes the helper windows and
        /// disposes Handel. A refusal cancels the close.
        /// </summary>
        private void FMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_IsLoading) return;

            OptionsSave();

            // The need-save indicator's Enabled state doubles as the unsaved-changes flag.
            if (_Handel.Ready && _Handel.Board.NeedsSaveIni && toolStripStatusLabelNeedSave.Enabled)
            {
                if (_OptionsForm.Prompt("OPT_SaveIniFile", "Do you want to save the configuration file before exiting?"))
                {
                    SaveConfiguration(_Handel.IniFile);
                }
            }

            if (CheckHandelReady("close ProSpect"))
            {
                if (_OptionsForm != null)
                    _OptionsForm.Dispose();

                if (_DSPParameters != null && _DSPParameters.Visible)
                    _DSPParameters.Close();

                if (_LogWindow != null && _LogWindow.Visible)
                    _LogWindow.Close();

                if (_Handel != null)
                    _Handel.Dispose();
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Asks PromptLogic whether the action may go ahead in the current status, passing
        /// MessageBox.Show so it can ask the user. On yes, it stops the pages that own the active
        /// run. For example, while Mapping only the mapping page is stopped, while SpecialRun the
        /// bias scan and characterization pages are, and while Ready nothing is.
        /// </summary>
        private bool CheckHandelReady(string actionText)
        {
            HandelStatus handelStatus = _Handel.CurrentStatus;

            log.Debugf("Checking Handel ready state to {0}, current state {1}", actionText, handelStatus);

            if (!PromptLogic.PromptHandelReady(actionText, handelStatus, MessageBox.Show))
            {
                log.Debugf("Aborting user action \"{0}\"", actionText);
                return false;
            }

            var graphPageToStop = new List<GraphPage>();
            switch (_Handel.CurrentStatus)
            {
                case HandelStatus.Running:
                    graphPageToStop.Add(_PageMCA);
                    graphPageToStop.Add(_PageGainMatch);
                    break;
                case HandelStatus.Mapping:
                    graphPageToStop.Add(_PageMapping);
                    break;
                case HandelStatus.SpecialRun:
                    graphPageToStop.Add(_PageBiasScan);
                    graphPageToStop.Add(_PageCharacterization);
                    break;
            }


            // Null entries are pages this board does not have, so they are skipped.
            foreach (var page in graphPageToStop.FindAll(p => p != null))
            {
                log.Debugf("Stopping the run for page {0}", page.Name);
                page.StopRun();
            }

            log.Debugf("OK to {0}", actionText);
            return true;
        }
        #endregion

        private void toolStripStatusLabelClick(object sender, EventArgs e)
        {
            // Opens the file stored in the Tag with the shell when its type can be opened that
            // way, and otherwise opens its folder. An empty Tag or a missing file does nothing.
            string fileName = (string)((ToolStripStatusLabel)sender).Tag;
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                if (Win32API.CanOpenFileType(fileName))
                {
                    Win32API.OpenWithShell(fileName);
                }
                else
                {
                    Win32API.OpenWithShell(Path.GetDirectoryName(fileName));
                }
            }
        }

        private void configurationWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string initialConfig = _Handel.IniFile;

            // On a serial interface the connection is stopped before the dialog, because it keeps
            // the COM port open.
            bool needsDisconnect = _Handel.Connected && _Handel.BoardInterface == "serial";
            if (needsDisconnect)
            {
                //must close handel or it will hold an open handle to the com port
                if (!CheckHandelReady("opening the generate config dialog, for RS232 devices it requires the current connection to be closed"))
                    return;
                _Handel.StopHandel();
            }

            using (var d = new GenerateConfig())
            {
                DialogResult result = d.ShowDialog(this);

                string newConfig = d.GeneratedFile;

                // A generated file is loaded after a readiness check. If nothing was generated and
                // the connection was stopped, the previous ini is started again.
                if (result == DialogResult.OK && newConfig != null)
                {
                    if (!_Handel.Ready && !CheckHandelReady("load the generated configuration file"))
                        return;

                    StartSystem(d.GeneratedFile);
                }
                else if (needsDisconnect)
                {
                    StartSystem(initialConfig);
                }
            }
        }

        private void ToogleSaveStatus(bool enableSave)
        {
            // The indicator can be on only for boards whose Board.NeedsSaveIni is set.
            toolStripStatusLabelNeedSave.Enabled = enableSave && _Handel.Board.NeedsSaveIni;
        }

        private void toolStripStatusLabelNeedSave_Click(object sender, EventArgs e)
        {
            SaveConfiguration(_Handel.IniFile);
        }

        /// <summary>
        /// Calls SetPresetRun on the MCA page, changes to the config folder when its path is
        /// absolute, clears the need-save indicator and saves. A HandelException is reported here
        /// and not passed to the caller.
        /// </summary>
        private void SaveConfiguration(string fileName)
        {
            _PageMCA.SetPresetRun();

            string configPath = Path.GetDirectoryName(fileName);

            // Current directory only gets reset to user directory if
            // the config directory is full path.  Otherwise Handel seems to go haywire.
            if (Path.IsPathRooted(configPath))
                Environment.CurrentDirectory = configPath;

            // The indicator is cleared before the save attempt, so it stays off even when the save
            // fails and is reported.
            ToogleSaveStatus(enableSave: false);

            try
            {
                _Handel.SaveSystem(fileName);
                DisplayNotification("Configuration file saved to " + fileName, fileName);
            }
            catch (HandelException ex)
            {
                ShowHandelException(ex);
            }
        }

        private bool IsPageActive(GraphPage page)
        {
            // True when the page exists and its tab is the selected graph tab.
            return page != null && tabGraph.SelectedTab == (TabPage)page.Parent;
        }

        private void tabGraph_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The all-channel save items are enabled only while their own page's tab is selected.
            mnuFileSaveMcaAllChannels.Enabled = IsPageActive(_PageMCA);
            saveBiasScanDataForAllChannelsToolStripMenuItem.Enabled = IsPageActive(_PageBiasScan);
        }

        private void tabGraph_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Runs before the tab changes. A Handel error while switching mapping mode cancels the
            // tab change.
            try
            {
                // Check if the MCA need to be switched to mapping.
                if (_Handel.CanTalk && _Handel.Board.SupportsMapping)
                {
                    RefreshMappingMode(e.TabPage);
                }
            }
            catch (HandelException ex)
            {
                e.Cancel = true;
                ShowHandelException(ex);
            }
        }

        private void tabGraph_DrawItem(object sender, DrawItemEventArgs e)
        {
            // tabGraph is owner-drawn so that tabs disabled by ToggleMappingTabs draw their
            // caption in gray text.
            TabPage tabPage = tabGraph.TabPages[e.Index];

            Color textColor = (tabPage.Enabled) ? SystemColors.ControlText : SystemColors.GrayText;

            using (SolidBrush textBrush = new SolidBrush(textColor))
            {
                e.Graphics.DrawString(tabPage.Text, tabPage.Font, textBrush, e.Bounds);
            }
        }

        /// <summary>
        /// Puts Handel into the mapping page's mode when the mapping tab is picked, and back to
        /// MappingMode.None when the MCA or gain match tab is picked. No switch happens unless
        /// Handel is Ready.
        /// </summary>
        private void RefreshMappingMode(TabPage tabPage)
        {
            if (tabPage == null) return;

            if (!_Handel.Board.SupportsMapping) return;

            bool gotoMcaMode = _Handel.IsMappingMode &&
                (tabPage == _PageMCA.Parent || (_PageGainMatch != null && tabPage == _PageGainMatch.Parent));
            bool gotoMapping = !_Handel.IsMappingMode && _PageMapping != null && tabPage == _PageMapping.Parent;

            if ((gotoMapping || gotoMcaMode) && !_Handel.Ready)
            {
                return;
            }

            try
            {
                // The wait cursor covers the mode switch, and finally restores the default cursor
                // even when SetMappingMode throws.
                this.Cursor = Cursors.WaitCursor;
                if (gotoMapping)
            {
                    _Handel.SetMappingMode(_PageMapping.Mode);
            }
                else if (gotoMcaMode)
            {
                    _Handel.SetMappingMode(MappingMode.None);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void ToggleMappingTabs(HandelStatus newStatus, HandelStatus oldStatus)
        {
            // Ignore change to and from busy.
            if (oldStatus == HandelStatus.Busy ||
                newStatus == HandelStatus.Busy) return;

            // Example: Running disables the mapping tab and keeps MCA enabled, Mapping does the
            // reverse, Switching disables both, and Ready enables both.
            bool enableMappingTab = newStatus != HandelStatus.Running &&
                newStatus != HandelStatus.Switching;
            bool enableMCATab = newStatus != HandelStatus.Mapping &&
                newStatus != HandelStatus.Switching;

            if (_PageMapping != null)
            {
                _PageMapping.Parent.Enabled = enableMappingTab;
            }
            if (_PageMCA != null)
            {
                _PageMCA.Parent.Enabled = enableMCATab;
            }

            // Gain match shares the MCA tab's enabled state.
            if (_PageGainMatch != null)
            {
                _PageGainMatch.Parent.Enabled = enableMCATab;
            }

            // Refresh repaints the owner-drawn tabs so the new enabled states show in their
            // caption colors.
            tabGraph.Refresh();
        }
        private void toolStripStatusLabel_MouseHover(object sender, EventArgs e)
        {
            // The tooltip is raised above the status bar by 20 px per line. For example, a
            // two-line path tooltip is placed 40 px above the cursor, then converted to status bar
            // coordinates.
            string tip = ((ToolStripStatusLabel)sender).ToolTipText;

            if (tip != null)
            {
                // since the tool tip shows up above the mouse cursor,
                // we have to adjust the y location so it will be above
                // the status bar.
                int lines = tip.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).Length;
                int tooltip_height = 20 * lines;
                Point location = new Point(Control.MousePosition.X, Control.MousePosition.Y - tooltip_height);
                location = stbStatus.PointToClient(location);
                toolTipForm.Show(tip, stbStatus, location);
            }
            else
            {
                toolTipForm.Hide(stbStatus);
            }
        }
        private void stbStatus_MouseLeave(object sender, EventArgs e)
        {
            // Hides the status bar tooltip when the mouse leaves the bar, while the tooltip is
            // active.
            if (toolTipForm.Active)
                toolTipForm.Hide(stbStatus);
        }

        /// <summary>
        /// The SCA items are in both lists, so they are disabled while running and while
        /// disconnected; DSP parameters and board info only on disconnect.
        /// </summary>
        private void InitMenuDisableList()
        {
            _MenuDisableOnRunning.Add(mnuFileOpenSCA);
            _MenuDisableOnRunning.Add(mnuFileSaveSCA);

            _MenuDisableOnDisconnect.Add(mnuFileOpenSCA);
            _MenuDisableOnDisconnect.Add(mnuFileSaveSCA);
            _MenuDisableOnDisconnect.Add(mnuToolsDSPParameters);
            _MenuDisableOnDisconnect.Add(mnuToolsBoardInfo);
        }


        /// <summary>
        /// The SCA open and save items are in both lists. Ready enables everything, while
        /// Startingup and Switching leave the menus as they are.
        /// </summary>
        private void ToggleControls(HandelStatus currentStatus)
        {
            switch (currentStatus)
            {
                case HandelStatus.Running:
                case HandelStatus.SpecialRun:
                case HandelStatus.Mapping:
                    foreach (ToolStripMenuItem m in _MenuDisableOnRunning)
                        m.Enabled = false;
                    break;

                case HandelStatus.Stopped:
                    foreach (ToolStripMenuItem m in _MenuDisableOnDisconnect)
                        m.Enabled = false;
                    break;

                case HandelStatus.Busy:
                    foreach (ToolStripMenuItem m in _MenuDisableOnRunning)
                        m.Enabled = false;
                    break;

                case HandelStatus.Ready:
                    foreach (ToolStripMenuItem m in _MenuDisableOnRunning)
                        m.Enabled = true;
                    foreach (ToolStripMenuItem m in _MenuDisableOnDisconnect)
                        m.Enabled = true;
                    break;

                case HandelStatus.Error:
                    foreach (ToolStripMenuItem m in _MenuDisableOnRunning)
                        m.Enabled = false;
                    foreach (ToolStripMenuItem m in _MenuDisableOnDisconnect)
                        m.Enabled = false;
                    break;

                case HandelStatus.Startingup:
                case HandelStatus.Switching:
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads the ini, refreshes the UI that depends on it, then starts the system. A
        /// HandelException from any of the three steps is reported and gives false.
        /// </summary>
        private bool StartSystem(string iniFile)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                _Handel.LoadIniFile(iniFile);
                HandelConfLoaded();
                _Handel.StartSystem();
                return true;
            }
            catch (HandelException ex)
            {
                ShowHandelException(ex);
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Loops until a start succeeds or the user gives up. Each failure closes the splash screen
        /// and asks for another ini file, showing the error text. An empty answer ends the loop
        /// with false.
        /// </summary>
        private bool StartSysemWithRetry(string iniFile)
        {
            bool gotoSelect = false;
            while (!gotoSelect)
            {
                try
                {
                    // The splash screen is shown again on every attempt, because a failed attempt
                    // closed it.
                    SplashScreen.ShowForm(this.Icon);
                    _Handel.LoadIniFile(iniFile);
                    HandelConfLoaded();
                    _Handel.StartSystem();
                    return true;
                }
                catch (HandelException ex)
                {
                    SplashScreen.CloseForm();
                    iniFile = ShowSelectIniFileDialog(iniFile, ex.Message);
                    gotoSelect = string.IsNullOrEmpty(iniFile);
                }
            }
            return false;
        }

        private void selectIniFile_ViewLogFilePressed(object sender, EventArgs e)
        {
            // May be called from another thread
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(selectIniFile_ViewLogFilePressed), new object[] { sender, e });
            }
            else
            {
                ShowHandelLog();
            }
        }

        /// <summary>
        /// Shows the dialog again until it yields a file or is cancelled or aborted. A "select new"
        /// answer opens AskNewConfigFile, and any other result that is not a cancel takes the
        /// dialog's generated file. For example, choosing select-new and then cancelling the file
        /// dialog leaves iniOut empty, so the dialog is shown again.
        /// </summary>
        private string ShowSelectIniFileDialog(string iniFile, string message)
        {
            using (var d = new ReselectIniFile())
            {
                d.Icon = this.Icon;

                d.ViewLogFilePressed += new EventHandler(selectIniFile_ViewLogFilePressed);

                string iniOut = string.Empty;
                bool finished = false;
                while (!finished && iniOut.Length == 0)
                {
                    DialogResult dialogresult = d.ShowDialog(this, iniFile, message);
                    // The log window may have been opened from the dialog, so it is hidden after
                    // each showing.
                    _LogWindow.Hide();

                    finished = dialogresult == DialogResult.Abort ||
                                   dialogresult == DialogResult.Cancel;

                    if (d.NeedToSelectNewConf)
                    {
                        iniOut = AskNewConfigFile();
                    }
                    else if (!finished)
                    {
                        iniOut = d.GeneratedFile;
                    }
                }

                return iniOut;
            }            
        }

        private void saveBiasSccanDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveSpectrum(this._PageBiasScan);
        }

        private void saveBiasScanDataForAllChannelsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveSpectrumAllChannels(this._PageBiasScan);
        }

        /// <summary>
        /// Saves one file per channel, named base_alias plus the chosen extension. For example,
        /// C:\data\scan.mca with channel aliases 0 and 1 gives scan_0.mca and scan_1.mca. Each save
        /// switches the active channel, and finally restores the original channel, cursor and
        /// redraw.
        /// </summary>
        private void SaveSpectrumAllChannels(GraphPage page)
        {
            string filePath = PromptFileName(false, page.FileSuffix, page.FileDescription);
            if (filePath == null)
                return;

            string dir = Path.GetDirectoryName(filePath);
            string file = dir + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filePath);
            string ext = Path.GetExtension(filePath);
            int origChan = _Handel.Channels.ActiveIndex;

            this.Cursor = Cursors.WaitCursor;
            // Redraw of the page is locked while the active channel switches for each file.
            Win32API.LockWindow(page.Handle);
            try
            {
                // Walks the channel list from First until Next returns -1.
                for (int chan = _Handel.Channels.First; chan != -1; chan = _Handel.Channels.Next(chan))
                {
                    _Handel.Channels.ActiveIndex = chan;
                    string chanFileName = string.Format("{0}_{1}{2}", file, _Handel.Channels.ActiveAlias, ext);
                    // The header is rebuilt for each channel, so the serial and channel fields
                    // match that file.
                    StringBuilder header = GetHeader(page.FileDescription, page.Spectrum.XAxisInc);
                    page.SaveSpectrum(header, chanFileName);
                }

                DisplayNotification("Saved spectrum data for all channels to " + file);
            }
            catch (System.ArgumentNullException ex)
            {
                log.Error("Null Arg Exception saving spectra for all channels", ex);
                ShowException(ex);
            }
            catch (System.IO.IOException ex)
            {
                log.Error("IO Exception saving spectra for all channels", ex);
                ShowException(ex);
            }
            finally
            {
                _Handel.Channels.ActiveIndex = origChan;
                this.Cursor = Cursors.Default;
                Win32API.UnlockWindow();
            }
        }

        private void FMain_SizeChanged(object sender, EventArgs e)
        {
            // Prevent the status bar items from covering each other when
            // the screen is small.
            if (toolStripStatusLabelNotification.Width > 1)
            {
                // Keeps about 150 px for the notification text. For example, a status bar 897 wide
                // with a 545 px notification label gets a minimum width of 897 − 545 + 150 = 502.
                int min = stbStatus.Width - toolStripStatusLabelNotification.Width + 150;
                stbStatus.MinimumSize = new Size(min, stbStatus.Height);
            }
        }

        private void sendFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the report form with a feedback prompt instead of an exception, and no
            // attached files.
            FogBugz.SendReport(
                "ProSpect",
                "Bug Report",
                "Please enter your feedback here",
                new Rectangle(this.Left, this.Top, this.Width, this.Height),
                null,  //no files
                false,  //show fields
                this);
        }
    }
}
