using System;
using System.Windows.Forms;

namespace QUARONIX.UI
{
    public partial class ChannelSelector : UserControl
    {
        // The interface to Handel
        private QUARONIX.Components.HandelWrap _Handel;
        /// <summary>
        /// Backs ApplyToModule. In this control it only selects the checkbox wording.
        /// </summary>
        private bool _applyToModule;

        #region  - Construction -

        public ChannelSelector()
        {
            // Automatically initializes the components in the control
            // specified in the InitializeComponent() method
            InitializeComponent();

            // Add listeners
            this.checkBoxApplyToAll.CheckChanged += new EventHandler(this.checkBoxApplyToAll_CheckChanged);
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            this.buttonPrevious.Click += new EventHandler(this.buttonPrevious_Click);
            this.toolStripTextBoxChannelCurrent.KeyPress += new KeyPressEventHandler(this.toolStripTextBoxChannelCurrent_KeyPress);

            // Initialize the interface to Handel supplied by the HandelWrap class
            _Handel = QUARONIX.Components.HandelWrap.GetHandel();

            // Hook up to the Handel Interface channel counted event
            _Handel.ChannelCounted += new EventHandler(this._Handel_ChannelCounted);

            // The active channel index has been changed by another user interface control
            _Handel.Channels.ChannelUpdated += new EventHandler(_Handel_ChannelUpdated);

            // Hook up to the apply to module change event to keep it consitent across
            // the application.
            _Handel.ApplyToModuleUpdated += new System.EventHandler(_Handel_ApplyToModuleUpdated);

            // Hook up to the Handel Interface Channel Enable/Disable event
            _Handel.Channels.ChannelStateChange += new EventHandler<QUARONIX.Components.HandelChannelEventArgs>(_Handel_ChannelStateChanged);
        }

        // The control is being removed from the form. 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing && (this._Handel != null))
            {
                // Handel keeps references to these handlers. Removing them stops calls into a
                // disposed control and lets it be collected. A new delegate with the same target
                // and method removes the one that was added.
                this._Handel.Channels.ChannelStateChange -= new EventHandler<QUARONIX.Components.HandelChannelEventArgs>(this._Handel_ChannelStateChanged);
                this._Handel.ChannelCounted -= new System.EventHandler(this._Handel_ChannelCounted);
                this._Handel.Channels.ChannelUpdated -= new System.EventHandler(_Handel_ChannelUpdated);
                this._Handel.ApplyToModuleUpdated -= new System.EventHandler(_Handel_ApplyToModuleUpdated);

                // Cleared so the handlers that test _Handel for null return early after disposal.
                this._Handel = null;
            }

            base.Dispose(disposing);
        }

        #endregion
        #region  ---- Properties -

        // Shows or hides the apply to all option
        public bool EnableApplytoAll
        {
            get
            {
                return this.checkBoxApplyToAll.Visible;
            }

            set
            {
               this.checkBoxApplyToAll.Visible = value;
               // The separator is shown and hidden together with the checkbox.
               this.toolStripSeparator.Visible = value;
            }
        }

        // Sets the apply to all to apply to module if present
        public bool ApplyToModule
        {
            get
            {
                return _applyToModule;
            }
            set
            {
                _applyToModule = value;
                // Changes only the label and tooltip. The checked state and Handel's flag are
                // untouched.
                checkBoxApplyToAll.Text = value ? "Apply to Module" : "Apply to All";
                checkBoxApplyToAll.ToolTipText = value ?
                    "Apply changes to all channels in the current module"
                    : "Apply changes to all channels";
            }
        }

        #endregion
        #region ---- Methods -

        // save resiger settings
        public void OptionsSave()
        {
            // The key is the control's Name, so selectors with different names keep separate
            // settings.
            QUARONIX.Components.SysUtilities.RegStrWrite(this.Name,
                "checkBoxApplyToAll.Checked", checkBoxApplyToAll.Checked.ToString());
        }

        // getsaved register setting
        public void OptionsGet()
        {
            string val = string.Empty;
            val = QUARONIX.Components.SysUtilities.RegStrRead(this.Name, "checkBoxApplyToAll.Checked");
            // An empty read means no saved setting, and the checkbox keeps its designer default.
            if (val.Length != 0)
            {
                // Parses the "True"/"False" text written by OptionsSave. Any other stored text
                // throws a FormatException.
                checkBoxApplyToAll.Checked = System.Boolean.Parse(val);
            }
            // Assigning Checked fires CheckChanged only when the value changes, so Handel is set
            // here as well. That way it always matches the checkbox, even when nothing was saved.
            _Handel.ApplyToAll = checkBoxApplyToAll.Checked;
        }

        // handle channel change and updates
        public void ChangeChannel(int newChannelIndex)
        {
            // need to get handel
            if (_Handel == null) { return; }

            // Ensure the channel index is different to avoid 
            // unnecessary calls to Handel by the ChannelUpdated property
            if (newChannelIndex == _Handel.Channels.ActiveIndex) { return; }

            // need to check bounds now
            if (newChannelIndex > _Handel.Channels.Count - 1)
            {
                // Out-of-range indices are clamped to 0..Count-1. With Count 8, 12 becomes 7 and
                // -3 becomes 0.
                newChannelIndex = _Handel.Channels.Count - 1;
            }
            else if (newChannelIndex < 0)
            {
                newChannelIndex = 0;
            }

            // update handel channel should fire ChannelUpdated event
            _Handel.Channels.ActiveIndex = newChannelIndex;

            // update text
            toolStripTextBoxChannelCurrent.BackColor = System.Drawing.SystemColors.Window;
            // Shows the channel's alias, not its raw index.
            toolStripTextBoxChannelCurrent.Text = _Handel.Channels.Alias(newChannelIndex).ToString();
        }

        // User control has gone back a channel
        public void Previous()
        {
            // Forward to event handler to change to the previous channel
            buttonPrevious_Click(this, null);
        }

        // User control has advanced to the next channel
        public void Next()
        {
            // Forward to event handler to change to the next channel
            buttonNext_Click(this, null);
        }

        // next button event handler
        private void buttonNext_Click(object sender, EventArgs e)
        {
            buttonNext.Enabled = false;

            // get next channel
            int newChannelIndex = _Handel.Channels.Next(_Handel.Channels.ActiveIndex);

            // the previous request returns -1 if no next channel was available-
            // then wrap around
            if (newChannelIndex == -1) { newChannelIndex = _Handel.Channels.First; }

            // try to change channels
            if (newChannelIndex != -1) { ChangeChannel(newChannelIndex); }

            buttonNext.Enabled = true;
        }

        // perevios event handler
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            buttonNext.Enabled = false;
           
            // get last channel
            int newChannelIndex = _Handel.Channels.Previous();

            // the previous request returns -1 if no next channel was available-
            // then wrap around
            if (newChannelIndex == -1) { newChannelIndex = _Handel.Channels.Last; }

            // try to change channels
            if (newChannelIndex != -1) { ChangeChannel(newChannelIndex); }

            buttonNext.Enabled = true;
        }

        private void checkBoxApplyToAll_CheckChanged(object sender, EventArgs e)
        {
            // Update Module class Apply To All flag
            if (_Handel == null) { return; }
            _Handel.ApplyToAll = checkBoxApplyToAll.Checked;
        }

        private void toolStripTextBoxChannelCurrent_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the typed text as a new channel.
            if (e.KeyChar == ((char)Keys.Enter))     // Activate the change channel method  
            {
                // changChannel() handles invalid input
                ChangeChannel();
            }
            else if ((Char.IsDigit(e.KeyChar)) | (Char.IsNumber(e.KeyChar)))
            {
                // allow digits 0-9 and digits that require shift key          
            }
            else if (e.KeyChar.Equals('.'))
            {
                // allow numeric point
            }
            else if (e.KeyChar.Equals((char)Keys.Back))
            {
                // allow backspaces
            }
            else
            {
                // Marking the key handled stops any other character from reaching the text box.
                e.Handled = true;   // all other values
            }
        }

        #endregion
        #region ---- QUARONIX Event Handlers -

        // A Handel channel is enabled or disabled
        private void _Handel_ChannelStateChanged(object sender, QUARONIX.Components.HandelChannelEventArgs e)
        {
            // Only a change to the active channel recolours the text box. Disabled shows red,
            // enabled shows the normal window colour.
            if (e.ChannelIndex == _Handel.Channels.ActiveIndex)
            {
                if (_Handel.Channels.IsEnabled(e.ChannelIndex))
                {
                    toolStripTextBoxChannelCurrent.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    toolStripTextBoxChannelCurrent.BackColor = System.Drawing.Color.Red;
                }
            }
        }

        // Active channel has changed internally
        private void _Handel_ChannelUpdated(object sender, EventArgs e)
        {
            toolStripTextBoxChannelCurrent.Text = _Handel.Channels.ActiveAlias.ToString();
            toolStripTextBoxChannelCurrent.BackColor = System.Drawing.SystemColors.Window;
        }

        // Has the channel count changed?
        private void _Handel_ChannelCounted(object sender, System.EventArgs e)
        {
            // Refreshes the current alias as well, since a new count can change which alias is
            // active.
            toolStripTextBoxChannelCurrent.Text = _Handel.Channels.ActiveAlias.ToString();
            labelRange.Text = string.Format("({0} - {1})",
                _Handel.Channels.Alias(_Handel.Channels.First),
                _Handel.Channels.Alias(_Handel.Channels.Last));
        }

        // hanel call apllyto all
        private void _Handel_ApplyToModuleUpdated(object sender, EventArgs e)
        {
            // Lets a change made elsewhere in the application relabel this checkbox too.
            ApplyToModule = _Handel.ApplyToModule;          
        }
        #endregion
     

        // Called when control is loaded onto form
        private void ChannelSelector_Load(object sender, EventArgs e)
        {
            if (_Handel != null)
            {
                // With no channels there is no alias to show, so the display is left as designed.
                if (_Handel.Channels.Count > 0)
                {
                    // Initially update based on the active channel alias
                    _Handel_ChannelCounted(this, null);
                    // The range label is filled first, then the current alias and colour.
                    _Handel_ChannelUpdated(this, null);
                }
            }
        }

        // Eventhandler internal to change channels
        private void ChangeChannel()
        {
            //get new index value
            int newChannelIndex;
            // Text that is not an int, such as "" or "2.5", leaves the active channel unchanged.
            int typedAlias;
            if (!int.TryParse(toolStripTextBoxChannelCurrent.Text, out typedAlias)) { return; }
            if (_Handel == null) { return; }

            // The text box shows an alias, so the channel that carries it is chosen. A number that
            // is no channel's alias is taken as an index, which ChangeChannel clamps.
            newChannelIndex = _Handel.Channels.IndexFromAlias(typedAlias);
            if (newChannelIndex == QUARONIX.Components.HandelChannels.INVALID) { newChannelIndex = typedAlias; }

            // update to new channel, handel ccall-back will update display
            ChangeChannel(newChannelIndex);
        }
    }
}
