/*
 * Tests the AcquisitionInput and LogWindow controls on their own, without the main window.
 * AcquisitionInput is checked for values set from code versus typed ones and for its ComboBox
 * mode, and LogWindow for text search in a log tab. Each control is built directly and driven
 * through its inner TextBox, ComboBox or tool-strip items, with events captured by local lambdas.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.UI;
using Xunit;

namespace QUARONIX.Tests
{
    public class UiControlTests
    {
        private static void PressEnter(Control control)
        {
            // OnKeyDown is protected on Control, so it is invoked by reflection. This runs the
            // box's Enter handling without a focused window.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        [Fact]
        public void TypedValueIsMarkedAndConfirmedWithEnter()
        {
            using (var panel = new Panel())
            {
                // The format has three decimals and the scale is 1000: value 2500 shows as
                // "2.500", and typed "3.25" is reported as 3250.
                var input = new AcquisitionInput { AcquisitionFormatString = "{0:0.000}", AcquisitionScaleFactor = 1000 };
                panel.Controls.Add(input);
                // AcquisitionControls is built over the panel after the input is added. Its
                // AcqInputPressedEnter must report the input itself as the sender.
                var controls = new AcquisitionControls(panel);
                double updated = double.NaN;
                object entered = null;
                input.AcqInputUpdated += (s, e) => updated = input.NewValue;
                controls.AcqInputPressedEnter += (s, e) => entered = s;

                input.AcquisitionValue = 2500;
                Assert.Equal("2.500", input.Text);
                Assert.False(controls.IsModified); // a value set from code is no change

                TextBox box = input.Controls.OfType<TextBox>().Single();
                box.Text = "3.25";
                PressEnter(box);

                Assert.Equal(3250, updated);
                Assert.Same(input, entered);
                Assert.True(controls.IsControlUpdated(input));
                // Enter reports the typed value through NewValue and the update flag, but
                // AcquisitionValue keeps 2500.
                Assert.Equal(2500, input.AcquisitionValue);
            }
        }

        [Fact]
        public void ComboBoxValueIsIndexOrScaledNumber()
        {
            // With named items the value is the item index: 1 shows the second item. Selecting
            // index 0 fires the index event once and sets NewValue to 0.
            var names = new AcquisitionInput { AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.ComboBox };
            names.AcquisitionComboBoxItems = new[] { "(-) Negative", "(+) Positive" };
            names.AcquisitionValue = 1;
            int picked = 0;
            names.AcqInputComboboxIndexUpdated += (s, e) => picked++;
            ComboBox box = names.Controls.OfType<ComboBox>().Single();
            Assert.Equal("(+) Positive", box.Text);
            box.SelectedIndex = 0;
            Assert.Equal(1, picked);
            Assert.Equal(0, names.NewValue);

            // With numeric items and scale 1000, value 40000 selects "40". 30000 has no item, so
            // "30" is shown as text while NewValue still holds 30000.
            var range = new AcquisitionInput { AcquisitionInputUI = AcquisitionInput.QuaronixInputUI.ComboBox, AcquisitionScaleFactor = 1000 };
            range.AcquisitionComboBoxItems = "10,20,40".Split(',');
            range.AcquisitionValue = 40000;
            Assert.Equal("40", range.Text);
            range.AcquisitionValue = 30000; // not listed: shown as text
            Assert.Equal("30", range.Text);
            Assert.Equal(30000, range.NewValue);
        }

        [Fact]
        public void LogWindowFindsTextInLogFile()
        {
            string path = Path.GetTempFileName();
            // Three log lines. The search target is lower case in the file but typed in upper case
            // below.
            string text = "INFO start\nERROR board lost\nINFO the needle is here\n";
            File.WriteAllText(path, text);
            try
            {
                using (var window = new LogWindow())
                {
                    window.AddTab(path, "Program");
                    window.RefreshLog();
                    var find = ProgramHarness.Field<ToolStripTextBox>(window, "txtFind");
                    Assert.Equal(150, find.TextBox.Width); // laid out at its designer width
                    // The search ignores case. "NEEDLE" must select "needle" at the same offset it
                    // has in the file text.
                    find.Text = "NEEDLE";
                    ProgramHarness.Field<ToolStripButton>(window, "cmdFindNext").PerformClick();

                    var log = ProgramHarness.Field<RichTextBox>(window, "richTextBoxLog");
                    Assert.Equal(text.IndexOf("needle", StringComparison.Ordinal), log.SelectionStart);
                    Assert.Equal("needle", log.SelectedText);
                }
            }
            finally
            {
                // The temp file is removed even if an assertion fails.
                File.Delete(path);
            }
        }
    }
}
