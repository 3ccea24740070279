/*
 * Connects a page of acquisition input controls to the wrapper object passed to the constructor.
 * After connecting, InitializeAfterConnection reads values from the wrapper into the controls,
 * hides controls whose Found flag is false and group boxes left empty, then enables controls.
 * Edits go back to the wrapper through Apply, or when Enter is pressed in a changed input. If the
 * wrapper is not ready, that Enter press is raised as an event instead. A channel update from the
 * wrapper re-reads the controls, and Dispose removes that subscription.
 */
using System;
using System.Text;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect.Helpers;
using QUARONIX.UI;

namespace QUARONIX.ProSpect.ConfigPages
{
	public class ConfigPage : Page
	{
		#region Events

		public event EventHandler<HandelAcqValEventArgs> EvPerBinUpated;

		public event EventHandler AcqInputPressedEnterDuringRun;
		
		#endregion
		
		private static readonly ILog log = Log.GetLogger(typeof(ConfigPage));

		protected AcquisitionControls _AcquisitionControls = new AcquisitionControls();

		public ConfigPage(HandelWrap handelWrapRef)
			: base(handelWrapRef)
		{
			this.Load += new System.EventHandler(this.ConfigPage_Load);
			// Dispose removes this handler; otherwise the wrapper's channel list would keep the
			// page referenced and keep calling UpdateFormData on it.
			handelWrapRef.Channels.ChannelUpdated += _Handel_ChannelUpdated;            
		}

		private void ConfigPage_Load(object sender, System.EventArgs e)
		{
            foreach (AcquisitionInput c in _AcquisitionControls)
            {
                c.Enabled = true;
            }
		}

		
		/// <summary>
		/// Releases the unmanaged resources used and optionally releases the managed resources
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_Handel != null)
				{
					_Handel.Channels.ChannelUpdated -= _Handel_ChannelUpdated;
					_Handel = null;
				}
			}

			base.Dispose(disposing);
		}


		#region Operations

		/// <summary>
		/// Returns false instead of throwing when the wrapper raises a HandelException, and passes
		/// the exception to OnHandelException. OnAcquisitionChangesApplied runs only when the apply
		/// succeeds.
		/// </summary>
		protected bool ApplyAcquisitionChanges(AcquisitionInput c)
		{
			try
			{
                c.ApplyAcquisitionChanges(_Handel);
				OnAcquisitionChangesApplied();
				return true;
			}
			catch (HandelException e)
			{
				OnHandelException(e);
				return false;
			}
		}

        /// <summary>
        /// A failure in one input does not stop the rest, because the single-input overload catches
        /// it. ClearChanged(true) runs after the loop however many applies succeeded.
        /// </summary>
        protected void ApplyAcquisitionChanges(AcquisitionControls acqControls)
        {
			if (acqControls.UpdatedAcqControls.Count == 0) 
				return;

			foreach (AcquisitionInput c in acqControls.UpdatedAcqControls)
			{
				ApplyAcquisitionChanges(c);
			}
			acqControls.ClearChanged(true);
		}

		protected void ApplyAcquisitionChanges()
		{
			ApplyAcquisitionChanges(_AcquisitionControls);
		}

		public virtual void Apply()
		{
			ApplyAcquisitionChanges();
		}

		public virtual bool NeedApply
		{
			get
			{
				return _AcquisitionControls.IsModified;
			}
		}


		protected void _AcquisitionControls_AcqInputPressedEnter(object sender, EventArgs e)
		{
			AcquisitionInput c = (AcquisitionInput)sender;
			// Pressing Enter on an input with no pending change does nothing.
			if (!_AcquisitionControls.IsControlUpdated(c))
				return;

			// When the wrapper is not Ready, nothing is applied. The event is raised instead, and
			// it reaches listeners only while the wrapper is Connected.
			if (!_Handel.Ready)
			{
				OnAcqInputPressedEnterDuringRun(e);
				return;
			}
			// Applies every changed input on the page, not only the sender.
			ApplyAcquisitionChanges();
		}

		#endregion


		private void _Handel_ChannelUpdated(object sender, EventArgs e)
		{
			UpdateFormData(false);
		}

		public override void InitializeAfterConnection()
		{
			// Drawing and layout stay frozen while controls are filled and hidden. The finally
			// block restores them and sets StartupSequenceDone even if a step throws.
			Win32API.LockWindow(Handle);
			SuspendLayout();

			try
			{
				InitHandelDependentUI();
				UpdateFormData(true);
				HideUnusedAcqControls();
				EnableControls();
			}
			finally
			{
				ResumeLayout();
				Win32API.UnlockWindow();
				StartupSequenceDone = true;
			}
		}

		/// <summary>
		/// The startup path passes true, which suppresses logging and reads every control. Channel
		/// updates pass false, so only found controls are re-read. SuppressLogging is reset to
		/// false in both cases.
		/// </summary>
		protected virtual void UpdateFormData(bool refreshHiddenInputs)
		{
            try
            {
                if (refreshHiddenInputs)
                {
                    _Handel.SuppressLogging = true;
                }

                _AcquisitionControls.ClearChanged(false);
                UpdateAcqControls(refreshHiddenInputs, _AcquisitionControls);
            }
            finally
            {
                _Handel.SuppressLogging = false;
            }
		}

        protected void UpdateAcqControls(bool refreshHiddenInputs, AcquisitionControls acqControls)
        {
            // Leaves the controls unchanged when the wrapper cannot communicate.
            if (acqControls == null || !_Handel.CanTalk)
                return;

            foreach (AcquisitionInput c in acqControls)
            {
                if (refreshHiddenInputs || c.Found)
                {
                    UpdateAcqVal(c);
                }
            }
        }



        /// <summary>
        /// Starts at the control itself and returns the nearest GroupBox ancestor. A control with
        /// no GroupBox above it throws, so each acquisition input must sit inside one.
        /// </summary>
        private Control GroupBoxParent(Control c)
        {
            for (Control p = c; p.Parent != null; p=p.Parent)
            {
                if (p.Parent is GroupBox)
                    return p.Parent;
            }
            throw new Exception("Could not find a GroupBox parent for control " + c);
        }

        private void HideUnusedAcqControls()
        {
            if (_AcquisitionControls == null)
                return;

            //First hide all group boxes (by disabling)
            foreach (AcquisitionInput c in _AcquisitionControls)
            {
                // Three passes are needed because several inputs can share one box. Each box is
                // disabled first and re-enabled if any of its inputs was found. Only then is its
                // visibility set from its final Enabled state. For example, a box holding one
                // found and one missing input stays visible.
                GroupBoxParent(c).Enabled = false;
            }

            //Show only controls that are found
            foreach (AcquisitionInput c in _AcquisitionControls)
            {
                c.Visible = c.Found;
                Control gb = GroupBoxParent(c);

                if (c.Found)
                {
                    gb.Enabled = true;
                }
            }

            //Remove empty group boxes from tab order
            foreach (AcquisitionInput c in _AcquisitionControls)
            {
                Control gb = GroupBoxParent(c);
                gb.Visible = gb.Enabled;
            }
        }

        /// <summary>
        /// Update AcqControl with data from handel
        /// </summary>
        /// <param name="c"></param>
        protected void UpdateAcqVal(AcquisitionInput c)
        {
            c.UpdateAcquisitionValue(_Handel);
        }

        /// <summary>
        /// Writes one line per found input, using that control's ToString. Inputs not found are
        /// left out.
        /// </summary>
        public virtual string ExportAcquisitionValues()
		{
			StringBuilder all = new StringBuilder();
            foreach (AcquisitionInput c in _AcquisitionControls)
			{
                if (c.Found)
                    all.AppendLine(c.ToString());
			}
			return all.ToString();
        }

		protected void OnAcqInputPressedEnterDuringRun(EventArgs e)
		{
			if (AcqInputPressedEnterDuringRun != null)
			{
				if (_Handel.Connected)
					AcqInputPressedEnterDuringRun(this, e);
			}
		}

		protected void OnEvPerBinUpdated(HandelAcqValEventArgs e)
		{
			if (EvPerBinUpated == null)
				return;

			EvPerBinUpated(this, e);
		}
	}
}
