/*
 * Shows, in a display control, a translated caption followed by how many characters remain before
 * a text box hits its MaxLength. The count refreshes on each text change of the box, or whenever
 * SetText is called directly.
 */
using System;
using System.Windows.Forms;

namespace NORDEVEX.Shared.Desktop

{
    public class MaxLengthBehaviour
    {

        readonly Control displayControl;
        readonly TextBoxBase textBox;
        readonly string caption;

        public MaxLengthBehaviour(Control displayControl, TextBoxBase textBox, string caption)
        {
            this.displayControl = displayControl;
            this.textBox = textBox;
            this.caption = GlobalSettings.TrStr(caption);
            this.textBox.TextChanged += TextBoxTextChanged;
        }

        public void SetText()
        {
            // For example, caption "Notes", MaxLength 200 and 150 characters typed give "Notes
            // (50)".
            this.displayControl.Text = string.Format("{0} ({1})", this.caption, this.textBox.MaxLength - this.textBox.Text.Length);
        }

        void TextBoxTextChanged(object sender, EventArgs e)
        {
            this.SetText();
        }
    }
}
