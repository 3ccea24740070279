/*
 * A grid editor built on a details-view list view: column 0 is an optional index column and
 * columns 1 onward hold data, defined by a '|' separated FormatString. A click on a cell hit-tests
 * it, records it as the current cell, raises CellClicked and, for columns flagged by AddInputCol,
 * lays a borderless text box over it. Edits are reported through CellUpdated on each text change
 * and CellUpdateDone on Enter; nothing here writes the typed text back into the cell, so
 * subscribers do that with SetTextMatrix. Row count, row height, the optional "Add new row" label
 * and scrollbar space feed FitGridRow, which resizes the list and refits column widths through
 * FitGridCol. Setting ImageList switches the list to owner drawing so image keys stored in cell
 * Tags are drawn centered.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace QUARONIX.UI
{
    public class InputGrid : UserControl
    {
        /// <summary>
        /// Whether column 0 is given a share of the width in FitGridCol and whether new rows get
        /// their index written into it.
        /// </summary>
        private bool _ShowIndexColumn = false;
        private bool _UseNewRow = false;
        /// <summary>
        /// Row and column of the last cell hit by TestIsCell; CellText and the editor's key and
        /// text handlers all work on this cell.
        /// </summary>
        private int _CurrentRow = 0;
        private int _CurrentColumn = 0;
        /// <summary>
        /// Width reserved for a vertical scrollbar when the rows overflow the control; set by
        /// FitGridRow and subtracted in FitGridCol.
        /// </summary>
        private int _VScrollWidth = 0;
        /// <summary>
        /// Height reserved under the rows for a horizontal scrollbar, set when the dragged column
        /// widths reach the control width.
        /// </summary>
        private int _HScrollHeight = 0;
        /// <summary>
        /// Cached row and header heights; zero means not yet measured, and the getters then measure
        /// them once through RefreshRowHeight.
        /// </summary>
        private int _RowHeight = 0;
        private int _HeaderHeight = 0;
        /// <summary>
        /// Bit masks of column numbers, bit n for column n, so columns 0 to 31 can be flagged.
        /// Example: AddInputCol(1) then AddInputCol(3) gives 2 | 8 = 10.
        /// </summary>
        private int _InputColsBin = 0;
        private int _ClickableColsBin = 0;
        private ImageList _ImageListContent;

        private IContainer components;
        private TextBox txtInput;
        private ListViewNF lstGrid;
        private ContextMenuStrip mnuGrid;
        private Label lblAddNewRow;
        private ImageList imageListResize;

        public event EventHandler<UIInputGridCellEventArgs> CellUpdated;
        public event EventHandler<UIInputGridCellEventArgs> CellUpdateDone;
        public event EventHandler<UIInputGridCellEventArgs> CellClicked;
        public event EventHandler<UIInputGridCellEventArgs> HeaderClicked;
        public event EventHandler NewRowRequested;
        private string _FormatString = String.Empty;

        /// <summary>
        /// InitializeInputTextBox copies this control's font into the editor, so it runs after
        /// InitializeComponent has set that font.
        /// </summary>
        public InputGrid()
        {
            this.InitializeComponent();
            this.InitializeInputTextBox();
            lstGrid.SmallImageList = imageListResize;
            lstGrid.View = View.Details;
        }
        /// <summary>
        /// Gets the background color of the cell.
        /// </summary>
        /// <returns>Color of a cell.</returns>
        public Color GetCellBackColor(int rowIndex, int columnIndex)
        {
            // Reads the sub-item's own color, which follows the row's style only until
            // UseItemStyleForSubItems is turned off.
            return lstGrid.Items[rowIndex].SubItems[columnIndex].BackColor;
        }

        /// <summary>
        /// Sets the background color for a specified cell in a grid.
        /// </summary>
        public void SetCellBackColor(int rowIndex, int columnIndex, Color backColor)
        {
            // The list view ignores per-cell colors and fonts while the row uses its item style,
            // so that flag is turned off first.
            lstGrid.Items[rowIndex].UseItemStyleForSubItems = false;
            lstGrid.Items[rowIndex].SubItems[columnIndex].BackColor = backColor;
        }

        /// <summary>
        /// Sets the background color of entire row(i.e. rowIndex, all columns).
        /// </summary>
        public void SetRowBackColor(int rowIndex, Color backColor)
        {
            // Colors every sub-item of the row, column 0 included; an invalid rowIndex throws from
            // the Items indexer.
            for (int i = 0; i < lstGrid.Items[rowIndex].SubItems.Count; i++)
            {
                lstGrid.Items[rowIndex].UseItemStyleForSubItems = false;
                lstGrid.Items[rowIndex].SubItems[i].BackColor = backColor;
            }
        }

        public bool ShowIndexColumn
        {
            get { return _ShowIndexColumn; }
            set
            {
                // Only widths change here; rows that already exist keep whatever text column 0
                // had, since index numbers are written only when ResizeGrid adds rows.
                _ShowIndexColumn = value;
                FitGridCol();
            }
        }

        public bool IsHeaderClickable
        {
            // Header clicks reach HeaderClicked through lstGrid_ColumnClick.
            get { return lstGrid.HeaderStyle == ColumnHeaderStyle.Clickable; }
            set { lstGrid.HeaderStyle = value ? ColumnHeaderStyle.Clickable : ColumnHeaderStyle.Nonclickable; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool DisableEdit { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ContextMenuStrip GridContextMenu
        {
            get { return mnuGrid; }
            set { mnuGrid = value; }
        }

        public int Rows
        {
            get { return lstGrid.Items.Count; }
            // Goes through the private ResizeGrid, which keeps existing cell text, unlike the
            // public ResizeGrid(int) that clears every row.
            set { ResizeGrid(value, this.Cols); }
        }

        public bool AllowRowOperation { get; set; }

        public bool UseNewRow
        {
            get { return _UseNewRow; }
            set
            {
                // The early return skips refitting when nothing changes.
                if (_UseNewRow == value)
                    return;

                _UseNewRow = value;
                // Refitting first lets FitGridRowOnly shrink the list by one row height and place
                // the label under it before the label is shown.
                this.FitGridRow();
                lblAddNewRow.Visible = value;
            }
        }

        /// <summary>
        /// Set a col as an input cell col.
        /// </summary>
        /// <param name="colNumber">Col number to be set as an input cell col.</param>
        public void AddInputCol(int colNumber)
        {
            // Flags stay set until InitializeColumns rebuilds the columns; nothing here clears a
            // single column.
            _InputColsBin |= (1 << colNumber);
        }

        /// <summary>
        /// Set a col as a clickable cell col.
        /// </summary>
        /// <param name="colNumber">Col number to be set as a clickable cell.</param>
        public void AddClickableCol(int colNumber)
        {
            _ClickableColsBin |= (1 << colNumber);
        }

        /// <summary>
        /// Gets or sets if scrollbar is enabled.
        /// Default value is true.
        /// </summary>
        public bool EnableScrollBar
        {
            get { return lstGrid.Scrollable; }
            set { lstGrid.Scrollable = value; }
        }

        /// <summary>
        /// Gets/Sets the value of coloumn seperated by the '|' sign.
        /// Default value is empty string
        /// </summary>
        public string FormatString
        {
            // Example: "No|Name|Value" gives three centered columns, with column 0 as the index
            // column.
            get
            {
                return _FormatString;
            }
            set
            {
                // InitializeColumns rebuilds columns only when the count differs; with the same
                // count the old header texts and input flags stay, and SetHeaderText renames a
                // column.
                _FormatString = value;
                this.InitializeColumns(_FormatString);
                FitGridCol();
            }
        }

        public int Cols
        {
            get { return lstGrid.Columns.Count; }
        }

        /// <summary>
        /// Splits the width left after header text and scrollbar evenly, then adds each column's
        /// own header text width to its share, so wider headers get wider columns.
        /// </summary>
        public void FitGridCol()
        {
            if (Cols == 0)
                return;

            // Column 0's header counts only when it is shown; hidden, it gets width 0 and takes no
            // share.
            int totalTextWidth = 0;
            for (int i = 1; i < this.Cols; i++)
            {
                totalTextWidth += TextWidth(lstGrid.Columns[i].Text);
            }
            if (_ShowIndexColumn)
                totalTextWidth += TextWidth(lstGrid.Columns[0].Text);

            // Example: list width 300, index hidden, header widths 10 and 20, no scrollbar:
            // floor((300 - 30) / 2) = 135, so the columns get 145 and 155 and fill the 300 pixels.
            int equalWidth = _ShowIndexColumn ? (int)Math.Floor((double)(lstGrid.Width - totalTextWidth - _VScrollWidth) / this.Cols) : (int)Math.Floor((double)(lstGrid.Width - totalTextWidth - _VScrollWidth) / (this.Cols - 1));

            // When header text is wider than the list the share would go negative, so it is
            // clamped and columns fall back to their text width.
            equalWidth = Math.Max(equalWidth, 0);
            
            lstGrid.BeginUpdate();
            // BeginUpdate and EndUpdate batch the width changes into one repaint.
            lstGrid.Columns[0].Width = _ShowIndexColumn ? equalWidth + TextWidth(lstGrid.Columns[0].Text) : 0;
            for (int i = 1; i < this.Cols; i++)
            {
                lstGrid.Columns[i].Width = equalWidth + TextWidth(lstGrid.Columns[i].Text);
            }
            lstGrid.EndUpdate();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string CellText
        {
            get { return this.TextMatrix(_CurrentRow, _CurrentColumn); }
            set { SetTextMatrix(_CurrentRow, _CurrentColumn, value); }
        }

        public void CellFont(int row, int col, Font font)
        {
            lstGrid.Items[row].UseItemStyleForSubItems = false;
            lstGrid.Items[row].SubItems[col].Font = font;
        }

        public void HideInputTextBox()
        {
            txtInput.Visible = false;
        }

        private void InitializeInputTextBox()
        {
            txtInput.Font = this.Font;
            txtInput.BackColor = Color.FromKnownColor(KnownColor.Control);
            txtInput.Visible = false;
            txtInput.BringToFront();
        }

        /// <summary>
        /// Makes the row bold or regular, building the new font from the row's font.
        /// </summary>
        public void SetRowHighlighted(int rowIndex, bool isHighlight)
        {
            lstGrid.Items[rowIndex].UseItemStyleForSubItems = false;
            Font formatFont = isHighlight ? new Font(lstGrid.Items[rowIndex].Font, FontStyle.Bold) : new Font(lstGrid.Items[rowIndex].Font, FontStyle.Regular);
            foreach (ListViewItem.ListViewSubItem cell in lstGrid.Items[rowIndex].SubItems)
            {
                // Only cells in the row's font family are changed, so a cell given another family
                // through CellFont keeps its font.
                if (cell.Font.FontFamily == formatFont.FontFamily)
                    cell.Font = formatFont;
            }
        }

        /// <summary>
        /// Replaces every row with blank rows of the current column count, so all cell text, colors
        /// and images are lost; the early return keeps contents when the count is unchanged.
        /// </summary>
        public void ResizeGrid(int numberRows)
        {
            if (numberRows == lstGrid.Items.Count)
                return;

            // Building all rows first and adding them with AddRange inserts them in one call
            // instead of one per row.
            lstGrid.Items.Clear();
            ListViewItem[] resizedGridRows = new ListViewItem[numberRows];

            string[] emptyCols = new string[this.Cols];
            for (int c = 0; c < Cols; c++)
                emptyCols[c] = string.Empty;

            for (int r = 0; r < numberRows; r++)
            {
                resizedGridRows[r] = new ListViewItem(emptyCols);
            }
            lstGrid.Items.AddRange(resizedGridRows);
            this.FitGridRow(numberRows);
        }

        public void DeleteRow(int row)
        {
            if (row < 0 || row >= this.Rows)
                return;

            lstGrid.Items.RemoveAt(row);
            this.FitGridRow(this.Rows);

        }

        public void ClearRowContent(int row)
        {
            if (row < 0 || row >= this.Rows)
                return;

            for (int c = 0; c < this.Cols; c++)
            {
                this.SetTextMatrix(row, c, string.Empty);
                this.SetCellBackColor(row, c, Color.White);
                this.SetImage(row, c, null);
            }
        }

        /// <summary>
        /// Column 0 is the item's own text; other columns are sub-items. Text is assigned only when
        /// it differs, which avoids needless changes; a bad row or column throws rather than being
        /// ignored.
        /// </summary>
        public void SetTextMatrix(int row, int col, string text)
        {
            if (col == 0)
            {
                ListViewItem item = lstGrid.Items[row];
                if (!item.Text.Equals(text))
                    item.Text = text;
            }
            else
            {
                ListViewItem.ListViewSubItem subItem = lstGrid.Items[row].SubItems[col];
                if (!subItem.Text.Equals(text))
                    subItem.Text = text;
            }
        }

        public void SetHeaderText(int col, string text)
        {
            lstGrid.Columns[col].Text = text;
        }

        public string HeaderText(int col)
        {
            return lstGrid.Columns[col].Text;
        }

        /// <summary>
        /// Unlike SetTextMatrix, out-of-range indices return null here instead of throwing, so
        /// CellText is null before any cell exists.
        /// </summary>
        public string TextMatrix(int row, int col)
        {
            if (row < 0 || row >= lstGrid.Items.Count)
                return null;

            if (col < 0 || col >= lstGrid.Items[row].SubItems.Count)
                return null;

            return lstGrid.Items[row].SubItems[col].Text;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int RowHeight
        {
            get
            {
                // Zero means not measured yet; RefreshRowHeight fills both cached heights at once.
                if (_RowHeight != 0) return _RowHeight;

                this.RefreshRowHeight();
                return _RowHeight;
            }
        }

        /// <summary>
        /// Compares through the RowHeight getter, which may first measure the current height.
        /// </summary>
        public void SetRowHeight(int newHeight)
        {
            if (this.RowHeight == newHeight)
                return;

            // The list view makes its rows tall enough for their small images, so resizing the
            // 1-pixel-wide images in imageListResize sets the row height. The header height is
            // cached as the same value.
            imageListResize.ImageSize = new Size(1, newHeight);
            _RowHeight = newHeight;
            _HeaderHeight = newHeight;

            this.FitGridRow();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int HeaderHeight
        {
            get
            {
                if (_HeaderHeight != 0) return _HeaderHeight;

                this.RefreshRowHeight();
                return _HeaderHeight;
            }
        }

        /// <summary>
        /// True only when the column's bit is set in the mask built by AddInputCol, for example
        /// column 3 with mask 10.
        /// </summary>
        private bool IsInputCol(int colNumber)
        {
            return (_InputColsBin & (1 << colNumber)) == (1 << colNumber);
        }

        private bool IsClickableCol(int colNumber)
        {
            return (_ClickableColsBin & (1 << colNumber)) == (1 << colNumber);
        }

        /// <summary>
        /// Trims or extends the rows to the requested count, then pads or trims every row's
        /// sub-items to the column count, keeping the text of cells that remain.
        /// </summary>
        private void ResizeGrid(int rows, int cols)
        {
            int old_rows = lstGrid.Items.Count;
            this.HideInputTextBox();
            // Rows are removed from the last one down so the indices still to be removed stay
            // valid.
            for (int r = old_rows - 1; r >= rows; r--)
            {
                lstGrid.Items[r].Remove();
            }
            // Heights are refit for the final row count before rows are added.
            this.FitGridRow(rows);

            for (int r = old_rows; r < rows; r++)
            {
                // New rows get their row number as column 0 text only when the index column is
                // shown; with 3 old rows the next added row is numbered 3.
                string indexColumnValue = _ShowIndexColumn ? r.ToString() : string.Empty;
                lstGrid.Items.Add(indexColumnValue);
            }
            if (rows > old_rows && lstGrid.IsHandleCreated)
                lstGrid.EnsureVisible(rows - 1); // this make the list view item may appear as blank when the there is so many listview item

            for (int r = 0; r < rows; r++)
            {
                // Sub-items include column 0, so a row with only its item text has a count of 1
                // and gets cols - 1 sub-items added.
                int old_cols = lstGrid.Items[r].SubItems.Count;
                for (int c = old_cols - 1; c >= cols; c--)
                {
                    lstGrid.Items[r].SubItems.RemoveAt(c);
                }
                for (int c = old_cols; c < cols; c++)
                {
                    lstGrid.Items[r].SubItems.Add(string.Empty);
                }
            }
        }

        /// <summary>
        /// Appends a blank item, reads its height as the row height and its top edge as the header
        /// height, then removes it.
        /// </summary>
        private void RefreshRowHeight()
        {
            ListViewItem item = lstGrid.Items.Add(string.Empty);
            _RowHeight = item.Bounds.Height;
            _HeaderHeight = item.Bounds.Y;
            lstGrid.Items.Remove(item);
        }

        private int ColWidth(int columnIndex)
        {
            return lstGrid.Columns[columnIndex].Width;
        }

        private void SetColWidth(int columnIndex, int columnWidth)
        {
            lstGrid.Columns[columnIndex].Width = columnWidth;
        }

        /// <summary>
        /// Column header texts are the '|' separated parts of formatString, all centered; an empty
        /// string still gives one column with an empty header.
        /// </summary>
        private int InitializeColumns(string formatString)
        {
            string[] cols = formatString.Split("|".ToCharArray());
            int newCols = cols.Length;

            if (newCols != Cols)
            {
                lstGrid.Columns.Clear();
                // Rebuilding the columns clears the input column flags; the clickable flags are
                // kept.
                _InputColsBin = 0;

                for (int i = 0; i < newCols; i++)
                    lstGrid.Columns.Add(cols[i]).TextAlign = HorizontalAlignment.Center;

                // Existing rows are padded or trimmed to the new column count, so their remaining
                // text survives.
                this.ResizeGrid(this.Rows, newCols);
            }

            return newCols;
        }

        /// <summary>
        /// Resizes the list for nbrRows, then refits the columns only when the vertical scrollbar
        /// space has to appear or go away.
        /// </summary>
        private void FitGridRow(int nbrRows)
        {
            var totalExpectedRowHeight = this.FitGridRowOnly(nbrRows);

            // Rows taller than the list need scrollbar space; rows that fit while space is still
            // reserved need it released. Otherwise columns are left as they are.
            if (totalExpectedRowHeight > lstGrid.Height || totalExpectedRowHeight <= lstGrid.Height && _VScrollWidth>0)
            {
                _VScrollWidth = totalExpectedRowHeight > lstGrid.Height ? SystemInformation.VerticalScrollBarWidth : 0;
                FitGridCol();
            }
        }

        private void FitGridRow()
        {
            FitGridRow(this.Rows);
        }

        private int FitGridRowOnly(int nbrRows)
        {
            // Example: 10 rows of 18 plus a 20 header and no horizontal scrollbar gives 200. Mono's
            // list takes 2 pixels more for the grid lines under its rows.
            int totalRowHeight = (nbrRows) * this.RowHeight + this.HeaderHeight + _HScrollHeight + (lstGrid.GridLines && nbrRows > 0 ? 2 : 0);

            // Example: control height 186, row height 18, rows needing 200: the list gets min(200,
            // 168) = 168 and the label sits at 168 below the list's top, one row tall.
            if (_UseNewRow)
            {
                // We need room for input Add New Row
                lstGrid.Height = Math.Min(totalRowHeight, this.Height - this.RowHeight);
                lblAddNewRow.Top = lstGrid.Top + lstGrid.Height;
                lblAddNewRow.Height = this.RowHeight;
            }
            else
            {
                lstGrid.Height = Math.Min(totalRowHeight, this.Height);
            }

            return totalRowHeight;
        }

        private int FitGridRowOnly()
        {
            return this.FitGridRowOnly(this.Rows);
        }

        private int TextWidth(string textToMeasure)
        {
            return TextRenderer.MeasureText(textToMeasure, lstGrid.Font).Width;
        }

        /// <summary>
        /// Puts the editor over the given cell with that cell's text.
        /// </summary>
        private void ShowInputBox(int clickedRow, int clickedCol)
        {
            ListViewItem.ListViewSubItem clickedCell = lstGrid.Items[clickedRow].SubItems[clickedCol];
            // The editor is laid over the cell; selecting all makes typing replace the old text.
            // The editor starts plain again: an earlier edit left it bold and yellow.
            InitializeInputTextBox();
            txtInput.Bounds = clickedCell.Bounds;
            txtInput.Text = clickedCell.Text;
            txtInput.SelectAll();
            txtInput.Visible = true;
            txtInput.Focus();
        }

        /// <summary>
        /// Maps a mouse point to a row and column; points that hit no sub-item return false and
        /// leave the current cell unchanged.
        /// </summary>
        private bool TestIsCell(int x, int y, out int row, out int col)
        {
            col = 0;
            row = 0;
            ListViewHitTestInfo hit = lstGrid.HitTest(x, y);
            ListViewItem item = hit.Item;
            ListViewItem.ListViewSubItem subItem = hit.SubItem;

            if (subItem == null)
            {
                return false;
            }

            // The hit gives a sub-item object, so its column is found by comparing it with each
            // sub-item of the row; the item's own text is sub-item 0.
            row = item.Index;
            for (int i = 0; i < item.SubItems.Count; i++)
            {
                if (item.SubItems[i] == subItem)
                {
                    col = i;
                    break;
                }
            }
            // The current cell is recorded for any hit, including right clicks, so CellText
            // follows the last cell under the mouse.
            _CurrentColumn = col;
            _CurrentRow = row;
            return true;
        }

        private void UIInputGrid_Resize(object sender, EventArgs e)
        {
            this.FitGridRow();
            this.FitGridCol();
        }


        /// <summary>
        /// ConsoleKey.Enter and ConsoleKey.Escape have the values 13 and 27, the character codes of
        /// those keys.
        /// </summary>
        private void txtInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch ((ConsoleKey)e.KeyChar)
            {
                case ConsoleKey.Enter:
                    // Clearing the character keeps the multiline editor from inserting a line
                    // break before it is hidden.
                    e.KeyChar = Convert.ToChar(0);
                    this.OnCellUpdateDone(_CurrentRow, _CurrentColumn, txtInput.Text);
                    this.HideInputTextBox();
                    break;
                // Escape hides the editor without raising CellUpdateDone; its text is replaced the
                // next time ShowInputBox runs.
                case ConsoleKey.Escape:
                    this.HideInputTextBox();
                    break;
            }
        }

        /// <summary>
        /// Fires on every change of the editor text. When ShowInputBox loads the cell text, it
        /// equals the stored text, so this returns before marking the editor or raising
        /// CellUpdated.
        /// </summary>
        private void txtInput_TextChanged(object sender, EventArgs e)
        {
            if (this.TextMatrix(_CurrentRow, _CurrentColumn) == txtInput.Text)
                return;

            // A changed value marks the editor bold on yellow until InitializeInputTextBox resets
            // it.
            txtInput.Font = new Font(txtInput.Font, FontStyle.Bold);
            txtInput.BackColor = Color.Yellow;
            this.OnCellUpdated(_CurrentRow, _CurrentColumn, txtInput.Text);
        }

        private void lstGrid_MouseDown(object sender, MouseEventArgs e)
        {
            int row = 0;
            int col = 0;
            var isCell = this.TestIsCell(e.X, e.Y, out row, out col);
            // Right clicks and clicks outside any cell close the editor and, when row operations
            // are allowed, open the grid menu at the pointer. Other buttons on a cell do nothing.
            if (!isCell || (e.Button == MouseButtons.Right))
            {
                this.HideInputTextBox();
                if (AllowRowOperation)
                    mnuGrid.Show(Control.MousePosition);
            }
            else if (isCell && e.Button == MouseButtons.Left)
            {
                // user clicks on cell
                // raise cell click event
                this.OnCellClicked(row, col, lstGrid.Items[row].SubItems[col].Text);
                // CellClicked is raised before the editor opens, and the editor opens only for
                // input columns while editing is enabled.
                if (this.IsInputCol(col) && !DisableEdit)
                    this.ShowInputBox(row, col);
            }
        }

        /// <summary>
        /// Character 27 is Escape.
        /// </summary>
        private void lstGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals((char)27))
            {
                // user press Escape key 
                this.HideInputTextBox();
            }
        }

        private void lstGrid_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.HideInputTextBox();
            // Header events carry row 0, since a header belongs to no row.
            this.OnHeaderClicked(e.Column, lstGrid.Columns[e.Column].Text);
        }

        private void UIInputGrid_Click(object sender, EventArgs e)
        {
            this.HideInputTextBox();
        }

        protected virtual void OnHeaderClicked(int cellCol, String cellText)
        {
            if (HeaderClicked != null)
            {
                HeaderClicked(this, new UIInputGridCellEventArgs(0, cellCol, cellText));
            }
        }

        protected virtual void OnCellClicked(int cellRow, int cellCol, String cellText)
        {
            if (CellClicked != null)
            {
                CellClicked(this, new UIInputGridCellEventArgs(cellRow, cellCol, cellText));
            }
        }

        protected virtual void OnCellUpdated(int cellRow, int cellCol, String cellText)
        {
            if (CellUpdated != null)
            {
                CellUpdated(this, new UIInputGridCellEventArgs(cellRow, cellCol, cellText));
            }
        }

        protected virtual void OnCellUpdateDone(int cellRow, int cellCol, String cellText)
        {
            if (CellUpdateDone != null)
            {
                CellUpdateDone(this, new UIInputGridCellEventArgs(cellRow, cellCol, cellText));
            }
        }

        /// <summary>
        /// While a column is being dragged, checks whether columns 1 onward plus the border reach
        /// the control width and reserves horizontal scrollbar height if so.
        /// </summary>
        private void lstGrid_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (!this.Visible) return;
            var totalColsWidth = 0;
            for (var i = 1; i < this.Cols; i++)
            {
                totalColsWidth += lstGrid.Columns[i].Width;
            }
            totalColsWidth += SystemInformation.BorderSize.Width;
            // Example: with a control width of 233, data columns totalling 232 plus a border of 1
            // reach 233, so the scrollbar height is reserved.
            var hScrollHeight = (totalColsWidth >= this.Width ? SystemInformation.HorizontalScrollBarHeight : 0);
            if (hScrollHeight != _HScrollHeight)
            {
                _HScrollHeight = hScrollHeight;
                FitGridRowOnly();
            }
        }

        /// <summary>
        /// Mouse down on the control outside the list, such as the space below the rows.
        /// </summary>
        private void UIInputGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (AllowRowOperation)
            {
                // A left click opens the menu only when the grid has no rows; a right click always
                // opens it.
                if (e.Button == MouseButtons.Right || (e.Button == MouseButtons.Left && Rows == 0))
                    mnuGrid.Show(Control.MousePosition);
            }
        }

        /// <summary>
        /// A left click only raises NewRowRequested, whatever AllowRowOperation is; adding the row
        /// is left to the subscriber.
        /// </summary>
        private void lblAddNewRow_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (NewRowRequested != null)
                    NewRowRequested(this, new EventArgs());
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right && AllowRowOperation)
            {
                mnuGrid.Show(Control.MousePosition);
            }
        }

        private void lblAddNewRow_MouseEnter(object sender, EventArgs e)
        {
            lblAddNewRow.BackColor = Color.Yellow;
        }

        private void lblAddNewRow_MouseLeave(object sender, EventArgs e)
        {
            // Restores the Window color that the designer gives the label.
            lblAddNewRow.BackColor = Color.FromKnownColor(KnownColor.Window);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ImageList ImageList
        {
            get { return _ImageListContent; }
            set
            {
                _ImageListContent = value;

                // A non-null list turns on owner drawing so cell images are painted; null turns it
                // back off.
                InitializeListView(_ImageListContent != null);
            }
        }

        /// <summary>
        /// Sets the image key which will be shown in the grid.
        /// Set imgKey to null to remove the image.
        /// </summary>
        public void SetImage(int row, int col, string imageKey)
        {
            // Column 0 uses the item's own ImageKey; other columns keep the key in the sub-item's
            // Tag, which lstGrid_DrawSubItem reads.
            if (col == 0)
            {
                lstGrid.Items[row].ImageKey = imageKey;
            }
            else
            {
                ListViewItem.ListViewSubItem subitem = lstGrid.Items[row].SubItems[col];
                // Only a changed key repaints, and only that cell's bounds are invalidated.
                if ((string)subitem.Tag != imageKey)
                {
                    subitem.Tag = imageKey;
                    lstGrid.Invalidate(subitem.Bounds);
                }
            }

            // Writing back the cell's own color turns off the row's item style, so per-cell colors
            // apply.
            SetCellBackColor(row, col, GetCellBackColor(row, col));
        }

        /// <summary>
        /// The early return ensures each draw handler is attached at most once and detached only
        /// when attached.
        /// </summary>
        private void InitializeListView(bool ownerDraw)
        {
            if (ownerDraw == lstGrid.OwnerDraw)
                return;

            lstGrid.OwnerDraw = ownerDraw;
            if (ownerDraw)
            {
                lstGrid.DrawItem += lstGrid_DrawItem;
                lstGrid.DrawSubItem += lstGrid_DrawSubItem;
                lstGrid.DrawColumnHeader += lstGrid_DrawColumnHeader;
                lstGrid.ColumnWidthChanged += lstGrid_ColumnWidthChanged;
            }
            else
            {
                lstGrid.DrawItem -= lstGrid_DrawItem;
                lstGrid.DrawSubItem -= lstGrid_DrawSubItem;
                lstGrid.DrawColumnHeader -= lstGrid_DrawColumnHeader;
                lstGrid.ColumnWidthChanged -= lstGrid_ColumnWidthChanged;
            }
        }

        void lstGrid_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            lstGrid.Invalidate();
        }

        void lstGrid_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        void lstGrid_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Cells without an image list, without a key, or with a key not in the list are drawn
            // by the list view itself.
            if (_ImageListContent == null ||
                e.SubItem.Tag == null ||
                !_ImageListContent.Images.ContainsKey(e.SubItem.Tag.ToString()))
            {
                e.DrawDefault = true;
                return;
            }

            // Only the background and the image are drawn, so an image cell shows no text.
            e.DrawBackground();
            Image drawImage = _ImageListContent.Images[e.SubItem.Tag.ToString()];
            Point pos = e.Bounds.Location;
            // Centers the image. Example: a 100 by 18 cell and a 16 by 16 image give an offset of
            // 42 across and 1 down.
            pos.Offset((e.Bounds.Width - drawImage.Width) / 2, (e.Bounds.Height - drawImage.Height) / 2);
            e.Graphics.DrawImageUnscaled(drawImage, pos);
        }

        void lstGrid_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the context menu and the resize image list; child controls are
            // disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls; imageListResize is the list's SmallImageList, whose image
        /// size SetRowHeight changes to set the row height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InputGrid));
            this.txtInput = new TextBox();
            this.mnuGrid = new ContextMenuStrip(this.components);
            this.lblAddNewRow = new Label();
            this.lstGrid = new ListViewNF();
            this.imageListResize = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // txtInput
            // 
            this.txtInput.BackColor = SystemColors.Control;
            this.txtInput.BorderStyle = BorderStyle.None;
            this.txtInput.Location = new Point(160, 159);
            this.txtInput.Multiline = true;
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new Size(55, 14);
            this.txtInput.TabIndex = 1;
            this.txtInput.Text = "txtInput";
            this.txtInput.TextAlign = HorizontalAlignment.Right;
            this.txtInput.Visible = false;
            this.txtInput.WordWrap = false;
            this.txtInput.TextChanged += new EventHandler(this.txtInput_TextChanged);
            this.txtInput.KeyPress += new KeyPressEventHandler(this.txtInput_KeyPress);
            // 
            // mnuGrid
            // 
            this.mnuGrid.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.mnuGrid.Name = "mnuGrid";
            this.mnuGrid.RenderMode = ToolStripRenderMode.System;
            this.mnuGrid.Size = new Size(61, 4);
            // 
            // lblAddNewRow
            // 
            this.lblAddNewRow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblAddNewRow.BackColor = SystemColors.Window;
            this.lblAddNewRow.Image = ((Image)(resources.GetObject("lblAddNewRow.Image")));
            this.lblAddNewRow.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblAddNewRow.Location = new Point(0, 147);
            this.lblAddNewRow.Name = "lblAddNewRow";
            this.lblAddNewRow.Size = new Size(233, 16);
            this.lblAddNewRow.TabIndex = 4;
            this.lblAddNewRow.Text = "       Add new row";
            this.lblAddNewRow.TextAlign = ContentAlignment.MiddleLeft;
            this.lblAddNewRow.Visible = false;
            this.lblAddNewRow.MouseDown += new MouseEventHandler(this.lblAddNewRow_MouseDown);
            this.lblAddNewRow.MouseEnter += new EventHandler(this.lblAddNewRow_MouseEnter);
            this.lblAddNewRow.MouseLeave += new EventHandler(this.lblAddNewRow_MouseLeave);
            // 
            // lstGrid
            // 
            this.lstGrid.AutoArrange = false;
            this.lstGrid.BorderStyle = BorderStyle.None;
            this.lstGrid.Dock = DockStyle.Top;
            this.lstGrid.GridLines = true;
            this.lstGrid.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lstGrid.LabelWrap = false;
            this.lstGrid.Location = new Point(0, 0);
            this.lstGrid.MultiSelect = false;
            this.lstGrid.Name = "lstGrid";
            this.lstGrid.Size = new Size(233, 144);
            this.lstGrid.SmallImageList = this.imageListResize;
            this.lstGrid.TabIndex = 3;
            this.lstGrid.UseCompatibleStateImageBehavior = false;
            this.lstGrid.View = View.Details;
            this.lstGrid.ColumnClick += new ColumnClickEventHandler(this.lstGrid_ColumnClick);
            this.lstGrid.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.lstGrid_ColumnWidthChanging);
            this.lstGrid.MouseDown += new MouseEventHandler(this.lstGrid_MouseDown);
            // 
            // imageListResize
            // 
            this.imageListResize.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListResize.ImageStream")));
            this.imageListResize.TransparentColor = Color.Transparent;
            this.imageListResize.Images.SetKeyName(0, "yes");
            this.imageListResize.Images.SetKeyName(1, "no");
            // 
            // InputGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblAddNewRow);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.lstGrid);
            this.DoubleBuffered = true;
            this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "InputGrid";
            this.Size = new Size(233, 186);
            this.Click += new EventHandler(this.UIInputGrid_Click);
            this.MouseDown += new MouseEventHandler(this.UIInputGrid_MouseDown);
            this.Resize += new EventHandler(this.UIInputGrid_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    // this class is for CellUpdated, CellUpdateDone, CellClicked event's Args
    public class UIInputGridCellEventArgs : EventArgs
    {
        /// <summary>
        /// Row, column and text of the cell an event refers to, fixed at construction.
        /// </summary>
        private string _CellText;
        private int _CellRow;
        private int _CellCol;

        // read only property
        public string CellText
        {
            get { return _CellText; }
        }

        // read only property
        public int CellRow
        {
            get { return _CellRow; }
        }

        // read only property
        public int CellCol
        {
            get { return _CellCol; }
        }

        /// <summary>
        /// Header clicks pass row 0; cell events pass the text at the time of the event, the editor
        /// text for update events.
        /// </summary>
        public UIInputGridCellEventArgs(int cellRow, int cellCol, string cellText)
            : base()
        {
            _CellCol = cellCol;
            _CellRow = cellRow;
            _CellText = cellText;
        }
    }
}
