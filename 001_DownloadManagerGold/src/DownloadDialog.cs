/*
 * Builds a modal dialog in code that takes a URL and a segment count. Callers read URL and
 * Segments after ShowDialog returns OK. OK comes from btnOK's DialogResult, from a click on it or
 * from Enter through AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DownloadManagerGold.Core;

namespace DownloadManagerGold
{
    /// <summary>
    /// Asks for a URL and, where segments is above zero, a number of segments.
    /// </summary>
    public class DownloadDialog : Form
    {
        private TextBox txtURL = new TextBox();
        private Elegant.Ui.NumericUpDown numSegments = new Elegant.Ui.NumericUpDown();

        public DownloadDialog(string title, string url, int segments)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(430, 105);

            Elegant.Ui.Label lblURL = new Elegant.Ui.Label();
            lblURL.Text = "URL:";
            lblURL.SetBounds(10, 10, 75, 20);
            txtURL.Name = "txtURL";
            txtURL.Text = url;
            txtURL.SetBounds(90, 10, 330, 20);

            Elegant.Ui.Label lblSegments = new Elegant.Ui.Label();
            lblSegments.Text = "Segments:";
            lblSegments.SetBounds(10, 40, 75, 20);
            numSegments.Name = "numSegments";
            numSegments.Minimum = 1;
            numSegments.Maximum = ExposeCoreSettings.MaxSegmentsSetting;
            // Clamps into the range 1 to MaxSegmentsSetting, so Value stays within Minimum and
            // Maximum. For example, with a maximum of 10, a segments of 0 shows 1 and 25 shows 10.
            numSegments.Value = Math.Max(1, Math.Min(segments, ExposeCoreSettings.MaxSegmentsSetting));
            // Zero or less, as the edit dialog passes, shows the count but locks it. Segments then
            // returns the clamped value, 1, and that caller does not read it.
            numSegments.Enabled = segments > 0;
            numSegments.SetBounds(90, 40, 60, 20);

            Elegant.Ui.Button btnOK = new Elegant.Ui.Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(260, 72, 75, 23);
            Elegant.Ui.Button btnCancel = new Elegant.Ui.Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(345, 72, 75, 23);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblURL, txtURL, lblSegments, numSegments, btnOK, btnCancel });
        }

        public string URL
        {
            // Trimmed so that leading or trailing spaces do not fail the URL check that callers
            // make.
            get { return txtURL.Text.Trim(); }
        }

        public int Segments
        {
            // Cast from the control's value, which Minimum and Maximum keep within range.
            get { return (int)numSegments.Value; }
        }
    }
}
