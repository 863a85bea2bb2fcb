using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace NORDEVEX.Shared.Controls
{
    /// <summary>
    /// A drop-down list whose items carry check boxes; choosing an item toggles its check and
    /// raises ItemCheck.
    /// </summary>
    public class CheckedComboBox : ComboBox
    {
        /// <summary>
        /// Checks are kept by item object, not index: equal items share one check, and an item
        /// removed from Items stays in the set.
        /// </summary>
        private readonly HashSet<object> checkedItems = new HashSet<object>();

        public CheckedComboBox()
        {
            // OwnerDrawFixed is needed for OnDrawItem to draw the boxes. DropDownList stops typed
            // text.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public event EventHandler ItemCheck;

        public bool GetItemChecked(int index)
        {
            return this.checkedItems.Contains(this.Items[index]);
        }

        public void SetItemChecked(int index, bool value)
        {
            object item = this.Items[index];
            // Add and Remove return false when nothing changed, so a no-op neither redraws nor
            // raises ItemCheck.
            if (value ? this.checkedItems.Add(item) : this.checkedItems.Remove(item))
            {
                this.Invalidate();
                this.ItemCheck?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            // SelectedIndex is -1 when nothing was chosen.
            if (this.SelectedIndex >= 0)
            {
                this.SetItemChecked(this.SelectedIndex, !this.GetItemChecked(this.SelectedIndex));
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Size glyph = CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
                CheckBoxRenderer.DrawCheckBox(
                    e.Graphics,
                    new Point(e.Bounds.Left + 1, e.Bounds.Top + ((e.Bounds.Height - glyph.Height) / 2)),
                    this.GetItemChecked(e.Index) ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
                TextRenderer.DrawText(e.Graphics, this.GetItemText(this.Items[e.Index]), e.Font, new Point(e.Bounds.Left + glyph.Width + 3, e.Bounds.Top), e.ForeColor);
            }

            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
