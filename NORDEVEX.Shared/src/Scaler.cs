using NORDEVEX.Shared.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEVEX.Shared
{
    public static class Scaler
    {
        /// <summary>
        /// Scales the font of all controls on the given form.
        /// </summary>
        /// <param name="form">The form that contains the controls whose fonts are to be scaled.</param>
        /// <param name="scale">The scaling factor to apply to the font size.</param>
        public static void ScaleFont(Control form, float scale)
        {
            var controls = TamForm.GetControls<Control>(form);
            for (int i = controls.Count - 1; i >= 0; --i)
            {
                var ctrl = controls[i];
                // Each control gets a new Font built from its own current size, so calling this
                // twice compounds: a 10pt font at scale 1.5 becomes 15pt, then 22.5pt.
                ctrl.Font = new Font(ctrl.Font.FontFamily, ctrl.Font.Size * scale, ctrl.Font.Style);
            }
            form.Font = new Font(form.Font.FontFamily, form.Font.Size * scale, form.Font.Style);
        }

        /// <summary>
        /// Scales the controls of the given control using the specified scale factor.
        /// </summary>
        /// <param name="ctrl">The control to scale.</param>
        /// <param name="scale">The scale factor to apply to the controls.</param>
        public static void ScaleMe(Control ctrl, float scale)
        {
            foreach (Control c in ctrl.Controls)
            {
                DataGridView d = c as DataGridView;
                if (d != null)
                {
                    ScaleDataGridView(d, scale);
                    // Grid children are not recursed into, so only the row template is adjusted.
                    continue;
                }
                ScaleMe(c, scale);
            }
        }

        private static void ScaleDataGridView(DataGridView dataGridView, float scale)
        {
            // The cast truncates toward zero, so repeated scaling loses precision: a height of 22
            // scaled by 1.1 becomes 24, not 24.2. Only rows created from the template afterwards
            // pick up the new height.
            dataGridView.RowTemplate.Height = (int)(dataGridView.RowTemplate.Height * scale);
        }

    }
}
