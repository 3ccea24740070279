using System;
using System.Collections;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.UI;

namespace QUARONIX.ProSpect
{
	/// <summary>
	/// Base for pages whose controls follow the hardware status. Derived pages register controls in
	/// the two disable lists; the status handler then flips Enabled on them.
	/// </summary>
	public class Page : UserControl
	{
		public event EventHandler<HandelExceptionEventArgs> ShowHandelException;
		public event EventHandler AcquisitionChangesApplied;

		#region Fields
		protected HandelWrap _Handel;

		protected ArrayList _ControlsDisableOnDisconnect = new ArrayList();
		protected ArrayList _ControlsDisableOnRunning = new ArrayList();
		#endregion

		#region Constructor and destructor
		public Page(HandelWrap handelWrapRef)
		{
			// The disable lists are filled on Load rather than here, so derived fields such as
			// designer controls exist by the time InitControlDisableList runs. A page on a tab
			// first shown later missed the status changes before it: the current one is applied.
			Load += delegate
				{
					InitControlDisableList();
					ToggleControls(_Handel.CurrentStatus, HandelStatus.Stopped);
				};

			_Handel = handelWrapRef;
			_Handel.StatusChanged += _Handel_StatusChanged;
		}

		/// <summary>
		/// Unhooks from StatusChanged so the wrapper no longer holds this page and does not call
		/// into a disposed control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Clean up anything we added in the constructor body

			if (disposing && _Handel != null)
			{
				_Handel.StatusChanged -= _Handel_StatusChanged;
				_Handel = null;
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Overridables
		protected virtual void InitHandelDependentUI()
		{ }

		protected virtual void InitControlDisableList()
		{ }

		public virtual void InitializeAfterConnection()
		{ }

		public virtual void OptionsGet(string formName)
		{ }

		public virtual void OptionsSave(string formName)
		{ }
		#endregion

		#region General member functions
		protected void EnableControls()
		{
			ToggleControls(HandelStatus.Ready, HandelStatus.Ready);
		}

		private void ToggleControls(HandelStatus newStatus, HandelStatus oldStatus)
		{
			switch (newStatus)
			{
				case HandelStatus.Running:
				case HandelStatus.Busy:
				case HandelStatus.SpecialRun:
					foreach (Control control in _ControlsDisableOnRunning)
					{
						control.Enabled = false;
					}
					break;

				case HandelStatus.Stopped:
				case HandelStatus.Error:
					foreach (Control control in _ControlsDisableOnDisconnect)
					{
						control.Enabled = false;
					}
					break;

				case HandelStatus.Ready:
					foreach (Control control in _ControlsDisableOnRunning)
					{
						control.Enabled = true;
					}

					// Leaving acquisition or MCA read re-enables only the running list; the
					// disconnect list is re-enabled only when Ready follows some other status,
					// such as connecting.
					if (oldStatus != HandelStatus.Busy && oldStatus != HandelStatus.Running)
					{
						foreach (Control control in _ControlsDisableOnDisconnect)
						{
							control.Enabled = true;
						}
					}
					break;

				// Startingup disables both lists, so nothing is usable until Ready arrives.
				case HandelStatus.Startingup:
					foreach (Control control in _ControlsDisableOnRunning)
					{
						control.Enabled = false;
					}

					foreach (Control control in _ControlsDisableOnDisconnect)
					{
						control.Enabled = false;
					}
					break;

				default:
					break;
			}
		}

		void _Handel_StatusChanged(object sender, HandelStatusChangeEventArgs statusChangeInfo)
		{
			// If _Handel runs on another thread than this, make sure we invoke
			// For purposes of Page controls, this should be the UI thread
			if (InvokeRequired)
			{
				// Re-posts the same call onto the UI thread asynchronously, so the hardware thread
				// is not blocked; the repeated call then takes the branch below.
				BeginInvoke(new EventHandler<HandelStatusChangeEventArgs>(_Handel_StatusChanged), new[] { sender, statusChangeInfo })
					;
				return;
			}

			HandelStatus newStatus = statusChangeInfo.NewStatus;
			HandelStatus oldStatus = statusChangeInfo.OldStatus;

			if (!IsStatusChanged(newStatus, oldStatus)) return;

			// A Stopped status means the startup sequence must run again.
			if (newStatus == HandelStatus.Stopped) StartupSequenceDone = false;

			// Enable/disable buttons accordingly
			ToggleControls(newStatus, oldStatus);
		}

		/// <summary>
		/// Returns true when the status differs, or always for Stopped, even Stopped to Stopped.
		/// The Running to Busy step and back is never a change.
		/// </summary>
		protected static bool IsStatusChanged(HandelStatus newStatus, HandelStatus oldStatus)
		{
			// Conditions like: (newStatus != oldStatus || newStatus == HandelStatus.Stopped)
			// were used to ensure that normal non-radioscan and radioscan runs would appear
			// to be different; radioscan runs included a change into the offline state but
			// this was not true outside the scan
			return ((newStatus != oldStatus || newStatus == HandelStatus.Stopped) &&
				// Reading the MCA during an acquisition switches the status to Busy
				// and back; this is not treated as a status change
				!(oldStatus == HandelStatus.Busy && newStatus == HandelStatus.Running) &&
				!(oldStatus == HandelStatus.Running && newStatus == HandelStatus.Busy));
		}
		#endregion

		#region Members
		protected bool StartupSequenceDone { get; set; }

		/// <summary>
		/// Raises nothing when no handler is attached; the exception is dropped silently.
		/// </summary>
		protected void OnHandelException(HandelException e)
		{
			if (ShowHandelException == null)
				return;

			ShowHandelException.Invoke(this, new HandelExceptionEventArgs(e));
		}

		protected virtual void OnAcquisitionChangesApplied()
		{
			if (AcquisitionChangesApplied != null)
				AcquisitionChangesApplied.Invoke(this, null);
		}

		public string PageName { get; protected set; }
		#endregion
	}
}
