// Stand-in for Elegant.Ui, a commercial Windows Forms control set that no package registry serves.
// It holds only the members that this project's files use, built on the Windows Forms controls.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Elegant.Ui
{
    public delegate void ControlStateChangedEventHandler(object sender, ControlStateChangedEventArgs e);

    public class ControlStateChangedEventArgs : EventArgs
    {
    }

    public enum DateTimePickerFormat
    {
        Long,
        ShortTime
    }

    /// <summary>
    /// A named action that buttons run.
    /// </summary>
    public class Command
    {
        public Command(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public event EventHandler Executed;

        public void Execute()
        {
            if (Executed != null)
                Executed(this, EventArgs.Empty);
        }
    }

    public class Panel : System.Windows.Forms.Panel
    {
        public string Id { get; set; }
    }

    public class Label : System.Windows.Forms.Label
    {
        public string Id { get; set; }

        public ContentAlignment TextAlignment
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }
    }

    public class CheckBox : System.Windows.Forms.CheckBox
    {
        public string Id { get; set; }
    }

    public class Button : System.Windows.Forms.Button
    {
        public string Id { get; set; }

        /// <summary>
        /// The command that a click runs.
        /// </summary>
        public Command Command { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Command != null)
                Command.Execute();
        }
    }

    public class NumericUpDown : System.Windows.Forms.NumericUpDown
    {
        public string Id { get; set; }
        public FontStyle BannerTextStyle { get; set; }
        public Image EditorImage { get; set; }
        public int TextEditorWidth { get; set; }
    }

    public class DateTimePicker : System.Windows.Forms.DateTimePicker
    {
        private DateTimePickerFormat format;

        public string Id { get; set; }
        public int TextEditorWidth { get; set; }
        public bool CalendarDropDownVisible { get; set; }

        public bool UpDownButtonsVisible
        {
            get { return ShowUpDown; }
            set { ShowUpDown = value; }
        }

        /// <summary>
        /// ShortTime shows hours and minutes only; Long shows the date.
        /// </summary>
        public new DateTimePickerFormat Format
        {
            get { return format; }
            set
            {
                format = value;
                DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
                base.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                CustomFormat = value == DateTimePickerFormat.ShortTime ? info.ShortTimePattern : info.LongDatePattern;
            }
        }
    }

    /// <summary>
    /// A radio button grouped by RadioGroupName rather than by its parent: checking one unchecks
    /// only the buttons of its own group in the same parent.
    /// </summary>
    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public RadioButton()
        {
            AutoCheck = false;
        }

        public string Id { get; set; }
        public string RadioGroupName { get; set; }

        public event ControlStateChangedEventHandler StateChanged;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Checked = true;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (Checked && Parent != null)
            {
                foreach (Control control in Parent.Controls)
                {
                    RadioButton other = control as RadioButton;
                    if (other != null && other != this && other.RadioGroupName == RadioGroupName)
                        other.Checked = false;
                }
            }
            if (StateChanged != null)
                StateChanged(this, new ControlStateChangedEventArgs());
        }
    }
}
