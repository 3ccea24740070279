using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using QUARONIX.Components;
namespace QUARONIX.UI
{
    /// <summary>
    /// Form that displays application log information
    /// </summary>
    public partial class LogWindow : Form
    {
        #region Private Fields
        private int _LastFound;
        private int _LastReadLogSize;
        private string _LastReadLogFile;
        /// <summary>
        /// Maps each TabPage added by AddTab to its log file path.
        /// </summary>
        private readonly Hashtable _LogPaths = new Hashtable();
        private const string STR_ERROR = "ERROR";
        private TabControl tabLog;
        private RichTextBox richTextBoxLog;
        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripTextBox txtFind;
        private ToolStripButton cmdFindNext;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusLabelLogFile;
        private TabPage tabPage1;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the LogWindow class
        /// </summary>
        public LogWindow()
        {
            InitializeComponent();
            FormClosing += SysUtilities.FormClose;
            Load += SysUtilities.FormLoad;
            FormClosing += OptionsSave;
            Load += OptionsGet;
            // Removes the designer's placeholder tab, so every tab comes from AddTab and has an
            // entry in _LogPaths.
            tabLog.TabPages.Clear();
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Adds a tab with a log file specified by the tab name
        /// </summary>
        /// <param name="logPath">Path to physical log file</param>
        /// <param name="tabName">Tab name to be displayed</param>
        public void AddTab(string logPath, string tabName)
        {
            var newTab = new TabPage(tabName);
            tabLog.TabPages.Add(newTab);
            _LogPaths.Add(newTab, logPath);
        }
        #endregion Public Methods

        #region Protected Methods
        /// <summary>
        /// Releases the resources
        /// </summary>
        /// <param name="disposing">If true releaes managed and 
        /// unmanaged resources else unmanaged only</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Protected Methods

        #region Private Methods
        private void tabLog_Click(object sender, EventArgs e)
        {
            // A click while the window is hidden reads nothing.
            if (!Visible)
            {
                return;
            }
            RefreshLog();
        }

        /// <summary>
        /// Refresh the last read of the log file
        /// </summary>
        public void RefreshLog()
        {
            // Refresh log file for now shown tab. Log files of other tabs will be
            // updated if user selects the tab
            string logFile = (string)_LogPaths[tabLog.SelectedTab];
            RefreshLog(logFile);
        }

        /// <summary>
        /// Refresh the data from the log with the new data if there is new data
        /// </summary>
        /// <param name="logFile">The log file.</param>
        private void RefreshLog(string logFile)
        {
            if (File.Exists(logFile))
            {
                // Only the last 131072 bytes are read. For example, a 200000-byte file is read
                // from offset 68928.
                TailLogFile(131072, logFile, STR_ERROR);
                // The label is set only for a file that exists, and clicking it opens this path.
                statusLabelLogFile.Text = logFile;
            }
        }

        /// <summary>
        /// Try to get the last lines of the log file. Only the "bytesToDisplay" 
        /// from the end of the file will be displayed
        /// </summary>
        /// <param name="bytesToDisplay">The total number of bytes to return</param>
        /// <param name="logFile">The file to be viewed.</param>
        /// <param name="errString">A string to be highlighted</param>
        private void TailLogFile(int bytesToDisplay, string logFile, string errString)
        {
            var fileSize = (int)new FileInfo(logFile).Length;

            // Default is to read from start of the file
            int offset = 0;

            // Dont update unless it has changed
            if (fileSize == _LastReadLogSize && logFile == _LastReadLogFile)
            {
                return;
            }
            // The size is recorded before the empty check, so an empty file is remembered as 0 and
            // the text is cleared.
            _LastReadLogSize = fileSize;
            _LastReadLogFile = logFile;

            // File big enough?
            if (fileSize > bytesToDisplay)
            {   // Yes
                offset = fileSize - bytesToDisplay;
            }
            else
            {   // No. Display all the data
                if (fileSize <= 0)
                {
                    richTextBoxLog.Clear();
                    return;
                }
                bytesToDisplay = fileSize;
            }

            // Oh well, we need to read the file. Crude!
            var filebyteData = new byte[bytesToDisplay];

            // Use File I/O to read the log file.
            using (var randomAccessLogFile = new FileStream(logFile, 
                                                            FileMode.Open, 
                                                            FileAccess.Read,
                                                            FileShare.ReadWrite,
                                                            fileSize, 
                                                            false))
            {
                // The stream uses FileShare.ReadWrite so a log that is still open for writing can
                // be read.
                randomAccessLogFile.Seek(offset, SeekOrigin.Begin);
                randomAccessLogFile.Read(filebyteData, 0, bytesToDisplay);
            }

            // UnlockWindow sits in the finally block so the window is released even if loading or
            // highlighting the text throws.
            Win32API.LockWindow(Handle);
            try
            {
                richTextBoxLog.Select(0, 0);
                // Highlight selects every error line in turn, so the selection is hidden until it
                // is done and then shown again.
                richTextBoxLog.HideSelection = true;
                // ASCII turns every byte above 127 into '?'. When the file is longer than the
                // limit, the first line shown may start partway through.
                richTextBoxLog.Text = Encoding.ASCII.GetString(filebyteData);
                Highlight(Color.Red, errString);
                // The text has at most fileSize characters, so this puts the caret at its end.
                richTextBoxLog.Select(fileSize, 0);
                richTextBoxLog.HideSelection = false;
                cmdFindNext.Enabled = true;
                // Release memory
                filebyteData = null;
            }
            finally
            {
                Win32API.UnlockWindow();
            }
        }


        /// <summary>
        /// Highlights the text in the rich text
        /// </summary>
        /// <param name="colorHighlight">The color to give the text.</param>
        /// <param name="keyWord">The text to be highlighted.</param>
        private void Highlight(Color colorHighlight, string keyWord)
        {
            int iStartPos = 0;
            int iEndPos = 0;
            string sTheText = richTextBoxLog.Text;
            // Colours from each keyword to the end of its line, then searches on from that line
            // end, so each line is coloured once. The match is ordinal and case-sensitive.
            do
            {
                iStartPos = sTheText.IndexOf(keyWord, iEndPos, StringComparison.Ordinal);
                if (iStartPos >= 0)
                {
                    iEndPos = sTheText.IndexOf("\n", iStartPos, StringComparison.Ordinal);
                    if (iEndPos < 0)
                    {
                        iEndPos = sTheText.Length;
                    }
                    if (iEndPos > iStartPos)
                    {
                        richTextBoxLog.Select(iStartPos, iEndPos - iStartPos);
                        richTextBoxLog.SelectionColor = colorHighlight;
                        iStartPos = iEndPos;
                    }
                    else
                    {
                        iStartPos = -1;
                    }
                }
            } while (iStartPos >= 0);
        }

        private void cmdFindNext_Click(object sender, EventArgs e)
        {
            int textLength = txtFind.Text.Length;
            if (textLength == 0)
            {
                return;
            }
            // The refreshed text may be shorter than the last match position, so the search starts
            // again from the top.
            if (_LastFound > richTextBoxLog.TextLength)
            {
                _LastFound = 0;
            }
            int matchPos = richTextBoxLog.Find(txtFind.Text, _LastFound, RichTextBoxFinds.None);
            // Wraps around to the start when nothing is found after the last match. Without
            // MatchCase, Find ignores case.
            if (matchPos < 0)
            {   // Not found, search from start
                matchPos = richTextBoxLog.Find(txtFind.Text, 0, RichTextBoxFinds.None);
            }
            if (matchPos >= 0)
            {
                richTextBoxLog.Select(matchPos, textLength);
                // The next search starts after this match, so overlapping matches are skipped.
                _LastFound = matchPos + textLength;
                cmdFindNext.Enabled = true;
            }
            else
            {
                // Stays disabled until the user types or clicks in the text.
                cmdFindNext.Enabled = false;
            }
        }

        private void txtFind_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmdFindNext_Click(this, new EventArgs());
                return;
            }
            if (!cmdFindNext.Enabled)
            {
                cmdFindNext.Enabled = true;
            }
        }

        private void richTextBoxLog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshLog();
                return;
            }
            if (e.KeyCode == Keys.F3)
            {
                cmdFindNext_Click(this, new EventArgs());
                return;
            }
            // If the selection already equals the search text, Ctrl+F does nothing here.
            if (e.KeyCode == Keys.F && e.Control && 
                richTextBoxLog.SelectedText.Length > 0 && 
                txtFind.Text != richTextBoxLog.SelectedText)
            {
                txtFind.Text = richTextBoxLog.SelectedText;
                cmdFindNext_Click(this, new EventArgs());
                return;
            }
        }

        private void richTextBoxLog_Click(object sender, EventArgs e)
        {
            // The next search starts at the caret.
            _LastFound = richTextBoxLog.SelectionStart;
            cmdFindNext.Enabled = true;
        }

        private void FLogWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The form is only hidden and never closed. The handlers added in the constructor
            // still run on each close, so the tab index is saved every time the window is hidden.
            e.Cancel = true;
            Hide();
        }

        private void FLogWindow_Activated(object sender, EventArgs e)
        {
            RefreshLog();
        }

        private void OptionsSave(object sender, EventArgs e)
        {
            // The key uses the form's Name, which the designer sets to "FLogWindow".
            SysUtilities.RegStrWrite(Name, "tabLog.SelectedIndex", tabLog.SelectedIndex.ToString());
        }

        private void OptionsGet(object sender, EventArgs e)
        {
            string index = SysUtilities.RegStrRead(Name, "tabLog.SelectedIndex");
            if (SysUtilities.IsNumeric(index))
            {
                var item = int.Parse(index);
                // There may now be fewer tabs than when the index was saved.
                if (tabLog.TabCount > item)
                {
                    tabLog.SelectedIndex = item;
                }
            }
        }

        private void statusLabelLogFile_Click(object sender, EventArgs e)
        {
            var fullPath = statusLabelLogFile.Text;
            if (fullPath != null && File.Exists(fullPath))
            {
                if (Win32API.CanOpenFileType(fullPath))
                {
                    Win32API.OpenWithShell(fullPath);
                }
                else
                {
                    // Opens the folder when the file type cannot be opened.
                    Win32API.OpenWithShell(Path.GetDirectoryName(fullPath));
                }
            }
        }
        #endregion Private Methods
    }
}
