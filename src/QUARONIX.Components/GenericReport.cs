/*
 * Collects a report message, the user's e-mail and a checklist of files, then either sends them
 * with FogBugz.TransmitReport or writes them to a chosen zip file with FogBugz.SaveReport. The bug
 * flag, project and area are fixed when the form is built and passed unchanged to those calls. On
 * success either button sets ReportResult and sets DialogResult to OK, which closes the modal
 * form. On failure the form stays open so the user can try the other button or cancel.
 */
namespace QUARONIX.Components {
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;

  /// <summary>
  /// The report form of FogBugz.SendReport: the message, the user's e-mail and the files to attach.
  /// Send transmits the case, Save writes the report to a zip file; ReportResult tells what happened.
  /// </summary>
  public class GenericReport : Form {
    private readonly bool _isBug;
    private readonly string _project;
    private readonly string _area;
    private readonly TextBox txtMessage = new TextBox();
    private readonly TextBox txtEmail = new TextBox();
    private readonly CheckedListBox lstFiles = new CheckedListBox();

    public string ReportResult { get; private set; }

    /// <summary>
    /// A null files list is treated as empty, and every given file starts out checked so it is
    /// attached unless the user unchecks it.
    /// </summary>
    public GenericReport(Rectangle window, string project, string area, string message, List<string> files, bool isBug) {
      _isBug = isBug;
      _project = project;
      _area = area;

      Text = isBug ? "Error Report" : "Send Feedback";
      FormBorderStyle = FormBorderStyle.SizableToolWindow;
      ShowInTaskbar = false;
      ClientSize = new Size(520, 420);
      // Centered over the window the report comes from.
      StartPosition = FormStartPosition.Manual;
      // Width and Height are the form's outer size from ClientSize. For example, a window at Left
      // 100 and Width 800 with a form Width of 540 gives 100 + (800 - 540) / 2 = 230. A form wider
      // than the window gets a smaller Left and overhangs it on both sides.
      Location = new Point(window.Left + (window.Width - Width) / 2, window.Top + (window.Height - Height) / 2);

      txtMessage.Multiline = true;
      txtMessage.ScrollBars = ScrollBars.Both;
      // With wrapping off and both scroll bars shown, each line of the message stays on one row
      // and is scrolled sideways.
      txtMessage.WordWrap = false;
      txtMessage.Text = message;
      txtMessage.Dock = DockStyle.Fill;

      lstFiles.CheckOnClick = true;
      lstFiles.Dock = DockStyle.Bottom;
      lstFiles.Height = 80;
      foreach (var file in files ?? new List<string>()) {
        lstFiles.Items.Add(file, true);
      }
      // With no files the list is hidden, and the message box fills its space.
      lstFiles.Visible = lstFiles.Items.Count > 0;

      var lblEmail = new Label { Text = "Your e-mail:", AutoSize = true, Anchor = AnchorStyles.Left };
      txtEmail.Dock = DockStyle.Fill;

      var btnSend = new Button { Text = "Send" };
      var btnSave = new Button { Text = "Save..." };
      var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      btnSend.Click += btnSend_Click;
      btnSave.Click += btnSave_Click;

      // Row 0 holds the e-mail label and box, with the box spanning three columns. Row 1 holds the
      // three buttons, and column 1 takes the leftover width, so Send is anchored right, next to
      // Save.
      var bottom = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 64, ColumnCount = 4, RowCount = 2 };
      bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      bottom.Controls.Add(lblEmail, 0, 0);
      bottom.Controls.Add(txtEmail, 1, 0);
      bottom.SetColumnSpan(txtEmail, 3);
      bottom.Controls.Add(btnSend, 1, 1);
      bottom.Controls.Add(btnSave, 2, 1);
      bottom.Controls.Add(btnCancel, 3, 1);
      btnSend.Anchor = AnchorStyles.Top | AnchorStyles.Right;

      // WinForms docks the control added last first. So the button panel takes the very bottom,
      // the file list sits above it, and the message fills the rest.
      Controls.Add(txtMessage);
      Controls.Add(lstFiles);
      Controls.Add(bottom);

      // Enter sends. Escape clicks Cancel, whose DialogResult closes the form without a
      // ReportResult.
      AcceptButton = btnSend;
      CancelButton = btnCancel;
    }

    /// <summary>
    /// The checked file paths, in the order they appear in the list.
    /// </summary>
    private List<string> CheckedFiles() {
      return lstFiles.CheckedItems.Cast<string>().ToList();
    }

    private void btnSend_Click(object sender, EventArgs e) {
      var files = CheckedFiles();
      string caseNumber;

      // The wait cursor covers the blocking transmit. An empty checklist is passed as null rather
      // than as an empty list.
      Cursor = Cursors.WaitCursor;
      // TransmitReport tells the user of a failure itself; the form then stays open to save or cancel.
      var sent = FogBugz.TransmitReport(_isBug, _project, _area, txtMessage.Text, txtEmail.Text, files.Count > 0 ? files : null, out caseNumber);
      Cursor = Cursors.Default;

      if (sent) {
        ReportResult = "Report sent as case " + caseNumber;
        DialogResult = DialogResult.OK;
      }
    }

    private void btnSave_Click(object sender, EventArgs e) {
      // The suggested name comes from the project, e.g. project "Alpha" gives "Alpha Report.zip".
      using (var dialog = new SaveFileDialog { Filter = "Zip files (*.zip)|*.zip", FileName = _project + " Report.zip" }) {
        // Cancelling the file dialog leaves the report form open and unchanged.
        if (dialog.ShowDialog(this) != DialogResult.OK) return;

        // The saved report takes the message and the files checked now, but not the e-mail.
        if (FogBugz.SaveReport(_project, txtMessage.Text, CheckedFiles(), dialog.FileName)) {
          ReportResult = "Report saved to " + dialog.FileName;
          DialogResult = DialogResult.OK;
        }
      }
    }
  }
}
