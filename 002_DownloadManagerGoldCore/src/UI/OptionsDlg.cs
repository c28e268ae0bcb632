/*
 * Builds a fixed-size dialog in code for the core settings. It has two segment spinners and a
 * folder text box, each placed by AddRow in a label-plus-editor row and filled from
 * Settings.Default. OK writes the three values back and saves them; Cancel has no handler and
 * changes nothing. The Name given to each control is how the tests find it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DownloadManagerGold.Core.Properties;

namespace DownloadManagerGold.Core.UI
{
    /// <summary>
    /// Edits the core's settings; OK saves them.
    /// </summary>
    public class OptionsDlg : Form
    {
        private Elegant.Ui.NumericUpDown numMaxSegments = new Elegant.Ui.NumericUpDown();
        private Elegant.Ui.NumericUpDown numDefaultSegments = new Elegant.Ui.NumericUpDown();
        private TextBox txtDownloadFolder = new TextBox();

        public OptionsDlg()
        {
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(430, 135);

            AddRow("Maximum segments:", numMaxSegments, 10);
            AddRow("Default segments:", numDefaultSegments, 40);
            AddRow("Download folder:", txtDownloadFolder, 70);
            numMaxSegments.Name = "numMaxSegments";
            numMaxSegments.Minimum = 1;
            numMaxSegments.Maximum = 100;
            // Minimum and Maximum are set before Value, so the 1 to 100 range is already in place
            // when the stored number is loaded.
            numMaxSegments.Value = Settings.Default.MaxSegments;
            numDefaultSegments.Name = "numDefaultSegments";
            numDefaultSegments.Minimum = 1;
            numDefaultSegments.Maximum = 100;
            numDefaultSegments.Value = Settings.Default.DefaultSegments;
            txtDownloadFolder.Name = "txtDownloadFolder";
            txtDownloadFolder.Width = 290;
            txtDownloadFolder.Text = Settings.Default.DownloadFolder;

            Elegant.Ui.Button btnOK = new Elegant.Ui.Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(260, 102, 75, 23);
            // Reads the editors at click time; this is the only place the dialog writes or saves
            // settings.
            btnOK.Click += delegate
            {
                Settings.Default.MaxSegments = (int)numMaxSegments.Value;
                // Default segments are capped at the maximum: entering 9 with a maximum of 8 saves
                // 8.
                Settings.Default.DefaultSegments = (int)Math.Min(numDefaultSegments.Value, numMaxSegments.Value);
                Settings.Default.DownloadFolder = txtDownloadFolder.Text;
                Settings.Default.Save();
            };
            Elegant.Ui.Button btnCancel = new Elegant.Ui.Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(345, 102, 75, 23);

            // Enter triggers OK and Escape triggers Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
        }

        /// <summary>
        /// Puts a 120-pixel label at x=10 and the editor at x=130 on the same top, so the rows at
        /// 10, 40 and 70 sit 30 pixels apart.
        /// </summary>
        private void AddRow(string text, Control editor, int top)
        {
            Elegant.Ui.Label label = new Elegant.Ui.Label();
            label.Text = text;
            label.SetBounds(10, top, 120, 20);
            editor.Location = new Point(130, top);
            Controls.Add(label);
            Controls.Add(editor);
        }
    }
}
