using System;
using System.Collections.Generic;
using QUARONIX.Components;
using QUARONIX.UI;
using System.Windows.Forms;
using System.Collections.ObjectModel;

namespace QUARONIX.ProSpect
{
    /// <summary>
    /// A class to extend AcquisitionControls functionality to provide undo support.
    /// </summary>
    public class AcqControlsUndo : AcquisitionControls
    {
        /// <summary>
        /// Stores and information needed to undo an acquisition control modification.
        /// </summary>
        private struct UndoItem
        {
            /// <summary>
            /// AcquisitionInput of the modification.
            /// </summary>
            public AcquisitionInput AcqInput;

            /// <summary>
            /// Value of AcquisitionInput.
            /// </summary>
            public double StoredValue;

            /// <summary>
            /// Constructs an UndoItem instance.
            /// </summary>
            /// <param name="acqInput">acquisition input</param>
            /// <param name="value">acquisition input value</param>
            public UndoItem(AcquisitionInput acqInput, double value)
            {
                AcqInput = acqInput;
                StoredValue = value;
            }
        }
        /// <summary>
        /// Each entry is one saved batch of controls, so a single Undo restores every control that
        /// was saved together.
        /// </summary>
        private Stack<Collection<UndoItem>> _undoStack;

        #region Constructor
        /// <summary>
        /// Constructs an AcqControlsUndo instance.
        /// </summary>
        public AcqControlsUndo() : base()
        {
            _undoStack = new Stack<Collection<UndoItem>>();
        }
        #endregion

        #region Public
        /// <summary>
        /// Restores last set of saved acquisition controls.
        /// </summary>
        public void Undo()
        {
            // Undo on an empty stack does nothing and does not throw.
            if (this.UndoStackIsEmpty) return;

            foreach(UndoItem item in _undoStack.Pop())
            {
                // Restored values are marked changed, so they are still pending and have not yet
                // been applied.
                item.AcqInput.AcquisitionValue = item.StoredValue;
                MarkChanged(item.AcqInput, true);
            }
        }

        /// <summary>
        /// Saves the modified acquisition controls to the undo stack if there are any modifications.
        /// </summary>
        public void SaveUndo()
        {
            // An empty batch is never pushed, so every stack entry holds at least one control.
            if (!IsModified) return;

            Collection<UndoItem> items = new Collection<UndoItem>();
            // The value recorded is the current AcquisitionValue, not the pending NewValue, so
            // undo returns to the value held before the edit.
            foreach(AcquisitionInput input in UpdatedAcqControls)
            {
                items.Add(new UndoItem(input, input.AcquisitionValue));
            }
            _undoStack.Push(items);
        }

        /// <summary>
        /// Undoes all changes made since last save.
        /// </summary>
        public void UndoModifications()
        {
            // Refresh the values by firing the property changed event again
            foreach(AcquisitionInput input in UpdatedAcqControls)
                input.AcquisitionValue = input.AcquisitionValue;

            // This drops the pending-change marks without touching the undo stack.
            ClearChanged(false);
        }

        /// <summary>
        /// Clears the undo stack if there is anything to be cleared.
        /// </summary>
        public void ClearUndoStack()
        {
            // Clearing an already empty stack does nothing, so no check is needed.
            _undoStack.Clear();
        }

        /// <summary>
        /// Flags whether or not the undo stack is empty or has items in it.
        /// </summary>
        public bool UndoStackIsEmpty
        {
            get
            {
                return _undoStack.Count == 0;
            }
        }

        /// <summary>
        /// Gets the count of items in the undo stack.
        /// </summary>
        public int UndoStackCount
        {
            get
            {
                return _undoStack.Count;
            }
        }
        #endregion
    }
}
