using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using QUARONIX.UI;
using System.Drawing;

namespace QUARONIX.Components
{
    /// <summary>
    /// AcquisitionControls is a list of AcquisitinInput controls.
    /// 
    /// If you add a control, you should always use the Add(Control) method.  This is because an event handler must 
    /// be attached to know which control has changed and have been updated.
    /// 
    /// </summary>
    public class AcquisitionControls : Collection<AcquisitionInput>
    {
        #region Public Events

        /// <summary>
        /// This event is fired when the user pressed the Enter key.
        /// </summary>
        public event EventHandler AcqInputPressedEnter;

        /// <summary>
        /// this event is fired when the user has changed a value on any of the AcquisitionInput controls.
        /// </summary>
        public event EventHandler AcqInputUpdated;

        #endregion

        #region Private members

        /// <summary>
        /// Holds each marked control once, in the order it was marked; MarkChanged skips controls
        /// already present.
        /// </summary>
        List<AcquisitionInput> _UpdateAcqControls = new List<AcquisitionInput>();
        /// <summary>
        /// Unlike the update list, this list accepts duplicates, because AddToRemoveList does not
        /// check membership.
        /// </summary>
        List<AcquisitionInput> _RemoveAcqControls = new List<AcquisitionInput>();

        #endregion

        #region Constructor / Destructor / Dispose

        /// <summary>
        /// Constructor (Add the owner to the AcquisitionControls list)
        /// </summary>
        /// <param name="owner"></param>
        public AcquisitionControls(Control owner)
        {
            AddAllAcquisitionControls(owner);
            // Only this constructor sets the delay, so an instance made with the default
            // constructor flashes for 0 ms.
            DelayBeforeModification = 30;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AcquisitionControls()
        {
        }

        /// <summary>
        /// Destructor (called by Garbage collector)
        /// </summary>
        ~AcquisitionControls()
        {
            // Handlers are detached only when disposing is true, so a finalized instance leaves
            // the item subscriptions as they are.
            Dispose(false);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool)
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free any items
                foreach (AcquisitionInput acqControl in new List<AcquisitionInput>(Items))
                {
                    // Removing a new delegate still works because delegates compare equal by
                    // target and method.
                    acqControl.AcqInputUpdated -= new EventHandler(acqControl_AcqInputUpdated);
                    acqControl.AcqInputPressedEnter -= new EventHandler(acqControl_AcqInputPressedEnter);
                    // Iterating a copy of Items, since removing from the list being enumerated
                    // would throw.
                    Items.Remove(acqControl);
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Call this property to see if any control has been modified
        /// </summary>
        public bool IsModified
        {
            get
            {
                return (_UpdateAcqControls.Count > 0);
            }
        }
        /// <summary>
        /// Delay to apply to the modification when it is applied (in ms) .
        /// Default: 30ms
        /// </summary>
        public int DelayBeforeModification { get; set; }

        #endregion
        #region Public Methods

        /// <summary>
        /// Call this method for marking that an AcquisitionInput has been modified.
        /// </summary>
        /// <param name="modifiedControl"></param>
        /// <param name="changeColor"></param>
        public void MarkChanged(AcquisitionInput modifiedControl, bool changeColor)
        {
            // If the control was already added, exit now
            if (IsControlUpdated(modifiedControl)) return;
            // The yellow highlight is applied only on first marking; later edits never recolor an
            // already-marked control.
            _UpdateAcqControls.Add(modifiedControl);
            if (changeColor) modifiedControl.AcquistionUIBackColor = Color.Yellow;
        }

        /// <summary>
        /// Check if the specified control has been changed yet.
        /// </summary>
        /// <param name="controlToCheck"></param>
        /// <returns></returns>
        public bool IsControlUpdated(AcquisitionInput controlToCheck)
        {
            foreach (AcquisitionInput c in _UpdateAcqControls)
            {
                if (c == controlToCheck) return true;
            }
            // Pass through..  Not updated
            return false;
        }

        /// <summary>
        /// Private method to unmark all the AcquisitionInput controls of the specified list
        /// </summary>
        /// <param name="aList"></param>
        private void UnmarkControls(List<AcquisitionInput> aList)
        {
            foreach (AcquisitionInput acqControl in aList)
            {
                // Check boxes go back to Transparent so the parent background shows through; other
                // inputs return to the normal window color.
                acqControl.AcquistionUIBackColor = (acqControl.AcquisitionInputUI == AcquisitionInput.QuaronixInputUI.CheckBox) ? Color.Transparent : SystemColors.Window;
            }
            aList.Clear();
        }

        /// <summary>
        /// Unmark the specified AcquisitionInput
        /// </summary>
        /// <param name="modifiedControl"></param>
        public void UnmarkControl(AcquisitionInput modifiedControl)
        {
            // Check if it was updated
            if (!IsControlUpdated(modifiedControl)) return;
            // This is the live list, not a copy, so removing from it unmarks the control and can
            // turn IsModified false.
            List<AcquisitionInput> aList = _UpdateAcqControls;
            // Remove the AcquisitionInput
            modifiedControl.AcquistionUIBackColor = Color.Green;
            // Forces the green paint now, because the Sleep below blocks the UI thread and no
            // queued repaint would happen before the color changes again.
            modifiedControl.Refresh();
            // Blocks the calling thread for DelayBeforeModification ms.
            System.Threading.Thread.Sleep(DelayBeforeModification);
            modifiedControl.AcquistionUIBackColor = SystemColors.Window;
            aList.Remove(modifiedControl);
        }

        /// <summary>
        /// Call this method to clear the changes in the AcquisitionControls
        /// </summary>
        public void ClearChanged(bool changeColor)
        {
            if (changeColor)
            {
                foreach (AcquisitionInput acqControl in _UpdateAcqControls)
                {
                    acqControl.AcquistionUIBackColor = Color.Green;
                    acqControl.Refresh();
                }
                // One sleep covers all the controls, so 5 marked controls with a 30 ms delay pause
                // for 30 ms in total, not 150.
                System.Threading.Thread.Sleep(DelayBeforeModification);
            }
            // With changeColor false, the colors are reset and the list is cleared with no green
            // flash or pause.
            UnmarkControls(_UpdateAcqControls);
        }

        /// <summary>
        /// Call this property to get the list of AcquisitionInput updated.
        /// </summary>
        public List<AcquisitionInput> UpdatedAcqControls
        {
            // Returns the live list, so changes made by the caller also change IsModified and
            // IsControlUpdated.
            get { return _UpdateAcqControls; }
        }
        /// <summary>
        /// Call this property to get the list of AcquisitionInput from which the GUI should be removed from.
        /// </summary>
        public List<AcquisitionInput> RemoveAcqControls
        {
            get { return _RemoveAcqControls; }
        }

        /// <summary>
        /// Call this method to clear removed AquisitionInput controls
        /// </summary>
        public void ClearRemoved()
        {
            // Clearing the remove list also resets the back color of every control in it.
            UnmarkControls(_RemoveAcqControls);
        }

        /// <summary>
        /// Add this method to add a control to the list and attach event Handler to the events raised by the AcquisitionInput
        /// </summary>
        /// <param name="acqControl"></param>
        public void Add(AcquisitionInput acqControl)
        {
            if (acqControl == null) return;
            // Skipping duplicates keeps handlers from being attached twice, which would raise each
            // event twice. Adding through a Collection<AcquisitionInput> reference, Insert or the
            // indexer reaches the base collection and attaches no handlers.
            if ((Items.Contains(acqControl))) return;
            Items.Add(acqControl);
            acqControl.AcqInputUpdated += new EventHandler(acqControl_AcqInputUpdated);
            acqControl.AcqInputPressedEnter += new EventHandler(acqControl_AcqInputPressedEnter);
        }

        /// <summary>
        /// Call this method to add a list of items
        /// </summary>
        /// <param name="acqControls"></param>
        public void Add(IEnumerable<AcquisitionInput> acqControls)
        {
            // A null sequence throws here; null items inside it are skipped by Add.
            foreach (AcquisitionInput acqControl in acqControls)
            {
                Add(acqControl);
            }
        }
        /// <summary>
        /// Call this method to add a control to the remove list.
        /// </summary>
        /// <param name="acqControl"></param>
        public void AddToRemoveList(AcquisitionInput acqControl)
        {
            if (acqControl == null) return;
            _RemoveAcqControls.Add(acqControl);
        }

        /// <summary>
        /// Add this method to remove a control from the list and detach the event Handler to the events raised by the AcquisitionInput
        /// </summary>
        /// <param name="acqControl"></param>
        public void Remove(AcquisitionInput acqControl)
        {
            if (acqControl == null) return;
            if ((!Items.Contains(acqControl))) return;
            acqControl.AcqInputUpdated -= new EventHandler(acqControl_AcqInputUpdated);
            acqControl.AcqInputPressedEnter -= new EventHandler(acqControl_AcqInputPressedEnter);
            Items.Remove(acqControl);
        }

        /// <summary>
        /// Call this method to add all AcquisitionInput controls contained in the Form.
        /// 
        /// This methods are implemented to avoid all the query in the the caller method
        /// 
        /// </summary>
        /// <param name="control"></param>
        public void AddAllAcquisitionControls(Control control)
        {
            AddAcquisitionControls(control);
        }

        /// <summary>
        /// this method is used by the AddAllAcquisitionControls method.
        /// If the type of the control is an AcquisitionInput, the control is added, otherwise
        /// if the control has children, the control is called back recursively to find add the child.
        /// </summary>
        /// <param name="control"></param>
        private void AddAcquisitionControls(Control control)
        {
            // This is an exact type match, so subclasses of AcquisitionInput are not added, and
            // only their children are searched.
            if (control.GetType() == typeof(AcquisitionInput))
            {
                Add((AcquisitionInput)control);
                // The children of a matched input are not searched.
                return;
            }
            if (!control.HasChildren) return;
            foreach (Control subControl in control.Controls)
            {
                AddAcquisitionControls(subControl);
            }
        }

        /// <summary>
        /// Private event handler for the Event attached to the item in the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void acqControl_AcqInputPressedEnter(object sender, EventArgs e)
        {
            AcquisitionInput acqControl = (AcquisitionInput)sender;
            // Enter is reported only for controls that are currently marked changed.
            if (IsControlUpdated(acqControl))
                OnAcqInputPressedEnter(acqControl);
        }

        void acqControl_AcqInputUpdated(object sender, EventArgs e)
        {

            // Every edit raises AcqInputUpdated, even when the control was already marked.
            MarkChanged((AcquisitionInput)sender, true);
            OnAcqInputUpdated();
        }

        /// <summary>
        /// Private event raising method
        /// </summary>
        /// <param name="acqControl"></param>
        private void OnAcqInputPressedEnter(AcquisitionInput acqControl)
        {
            if (AcqInputPressedEnter != null)
            {
                // The sender is the input control here, while AcqInputUpdated passes this
                // collection as its sender.
                AcqInputPressedEnter(acqControl, new EventArgs());
            }
        }

        /// <summary>
        /// Private event raising method
        /// </summary>
        private void OnAcqInputUpdated()
        {
            if (AcqInputUpdated != null)
            {
                AcqInputUpdated(this, new EventArgs());
            }
        }
        #endregion

    }
}
