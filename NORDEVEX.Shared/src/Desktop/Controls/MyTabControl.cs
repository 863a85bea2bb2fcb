/*
 * Owner-drawn TabControl. Once the native handle exists, it removes the visual-style theme and
 * turns on user painting, then paints the selected page frame and every tab header itself. Text is
 * rotated for left or right tabs, and positions are mirrored for right-to-left layout. When no
 * background color is set, it uses the parent's color, and a change in parent color or selection
 * repaints the control. Font changes reach the native control as a GDI font handle, which the
 * class keeps and deletes when it is replaced or the control is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NORDEVEX.Shared.Desktop.Controls
{
    public class MyTabControl : TabControl
    {
        private const int WmSetfont = 48;
        private const int WmFontchange = 29;
        
        /// <summary>
        /// True when the OS version is 5.1 or lower; only used to shift right-to-left tab text and
        /// borders back to their unmirrored X.
        /// </summary>
        private readonly bool isXp;

        /// <summary>
        /// Native font last handed to the control with WM_SETFONT; deleted once it is replaced or
        /// the control is disposed.
        /// </summary>
        private IntPtr fontHandle;

        private System.ComponentModel.IContainer components;

        [DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme")]
        private static extern int SetWindowTheme(IntPtr hwnd, string appname, string idlist);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr hobject);

        /// <summary>
        /// Light blue used for the page frame and for every tab border.
        /// </summary>
        readonly Color borderColor = Color.FromArgb(167, 186, 244);

        public MyTabControl()
        {
            isXp = (Environment.OSVersion.Version <= new Version(5, 1, int.MaxValue, int.MaxValue));
        }

        /// <summary>
        /// Color.Empty means no own color is set, so the getter falls back to the parent's color,
        /// or to the default control color when there is no parent.
        /// </summary>
        Color backColor = Color.Empty;
        /// <summary>
        /// Gets the background color.
        /// </summary>
        [Browsable(true), Description("The background color used to display text and graphics in a control.")]
        public override Color BackColor
        {
            get
            {
                if (backColor.Equals(Color.Empty))
                {
                    if (Parent == null)
                    {
                        return Control.DefaultBackColor;
                    }
                    return Parent.BackColor;
                }
                return backColor;
            }
            set
            {
                // An equal value returns early, so setting the same color neither repaints nor
                // raises BackColorChanged.
                if (backColor.Equals(value)) return;
                backColor = value;
                Invalidate();
                OnBackColorChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Designer serialization pattern: BackColor is written only when an own color was set, so
        /// an inherited parent color is not frozen into the form.
        /// </summary>
        public bool ShouldSerializeBackColor()
        {
            return !backColor.Equals(Color.Empty);
        }

        /// <summary>
        /// Clears the own color so the getter follows the parent again; no BackColorChanged event
        /// is raised here.
        /// </summary>
        public override void ResetBackColor()
        {
            backColor = Color.Empty;
            Invalidate();
        }

        /// <summary>
        /// Raises the HandleCreated event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data. </param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Empty strings for both arguments strip the visual-style theme from the native tab
            // control, and UserPaint then routes drawing through OnPaint and OnPaintBackground.
            SetWindowTheme(Handle, string.Empty, string.Empty);
            SetStyle(ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Raises the FontChanged event.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // ToHfont creates a new GDI font on each call; its handle goes to the native control
            // and is kept in fontHandle.
            IntPtr hFont = Font.ToHfont();
            // WM_SETFONT with a nonzero lParam asks the control to redraw with the new font;
            // WM_FONTCHANGE and UpdateStyles follow so the control picks up the change.
            SendMessage(Handle, WmSetfont, hFont, new IntPtr(-1));
            SendMessage(Handle, WmFontchange, IntPtr.Zero, IntPtr.Zero);
            UpdateStyles();
            // The old handle is deleted only after the control holds the new one, so the control
            // is never left with a deleted font.
            if (fontHandle != IntPtr.Zero) DeleteObject(fontHandle);
            fontHandle = hFont;
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            Invalidate();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            Invalidate();
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            try
            {
                // Any SystemException from Clear is swallowed so the paint call still returns
                // normally.
                pevent.Graphics.Clear(BackColor);
            }
            catch (SystemException) { }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn when there are no tabs or no selected page.
            if (TabCount <= 0 || SelectedTab == null) return;

            Rectangle rec = SelectedTab.Bounds;
            StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.None, FormatFlags = StringFormatFlags.NoWrap };

           // The selected page's bounds grow 3 pixels on each side to form a frame, filled with
           // the page's back color and outlined in borderColor.
           rec.Inflate(3, 3);
            var p = TabPages[SelectedIndex];
            SolidBrush brush = new SolidBrush(p.ForeColor);
            SolidBrush pageBrush = new SolidBrush(p.BackColor);
            e.Graphics.FillRectangle(pageBrush, rec);
            ControlPaint.DrawBorder(e.Graphics, rec, borderColor, ButtonBorderStyle.Solid);
            for (int i = 0; i <= TabCount - 1; i++){
                p = TabPages[i];
                rec = GetTabRect(i);
                                int oldX = rec.X - 1;
                
                if (RightToLeftLayout)
                {
                    // Mirror the header for right-to-left layout: in a 300-pixel-wide control, a
                    // tab at X 10 that is 80 wide moves to 300 - 10 - 80 = 210.
                    rec.X = this.Width - rec.X - rec.Width;
                    rec.Inflate(1, 0);
                }
                else
                {
                    rec.Inflate(1, 0);
                }

                // The selected header takes its page's back color so it blends into the page
                // frame; other headers get a fixed pale fill.
                if (i == SelectedIndex)
                {
                    brush.Color = p.BackColor;
                }
                else
                {
                    brush.Color = Color.FromArgb(245, 255, 255);
                }

                if (RightToLeftLayout)
                {
                    // Under right-to-left layout the fill is 2 pixels narrower; on XP the
                    // rectangle then goes back to the unmirrored X minus 1 for the border and
                    // text.
                    e.Graphics.FillRectangle(brush, rec.X, rec.Y, rec.Width - 2, rec.Height);
                    if (isXp)
                    {
                        rec.X = oldX;
                    }
                }
                else
                {
                    e.Graphics.FillRectangle(brush, rec);
                }



                if (i == SelectedIndex)
                {
                    // A bottom border width of 0 leaves the selected header open toward its page.
                    ControlPaint.DrawBorder(e.Graphics, rec, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 0, ButtonBorderStyle.Solid);
                }
                else
                {
                    ControlPaint.DrawBorder(e.Graphics, rec, borderColor, ButtonBorderStyle.Solid);
                }


                // The same brush, already used for the fill, now takes the page's fore color for
                // the text.
                brush.Color = p.ForeColor;

                if (Alignment == TabAlignment.Left || Alignment == TabAlignment.Right)
                {
                    // Left tabs read at 270 degrees, right tabs at 90. The origin moves to the
                    // header centre and the rectangle swaps width and height around it, so a
                    // 30x100 header becomes a 100x30 box starting at (-50, -15).
                    float angle = Alignment == TabAlignment.Left ? 270 : 90;
                    PointF pt = new PointF(rec.Left + rec.Width / 2, rec.Top + rec.Height / 2);
                    e.Graphics.TranslateTransform(pt.X, pt.Y);
                    e.Graphics.RotateTransform(angle);
                    rec = new Rectangle(-(rec.Height / 2), -(rec.Width / 2), rec.Height, rec.Width);
                }
                if (p.Enabled)
                {
                    e.Graphics.DrawString(p.Text, Font, brush, rec, sf);
                }
                else
                {
                    // Disabled pages draw their text in the disabled style against the page back
                    // color.
                    ControlPaint.DrawStringDisabled(e.Graphics, p.Text, Font, p.BackColor, rec, sf);
                }
                // Reset after each header so one tab's rotation does not carry into the next.
                e.Graphics.ResetTransform();
            }
            brush.Dispose();
            pageBrush.Dispose();
            sf.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The font handle is deleted after base disposal and then zeroed, so a second Dispose
            // call does not delete it again.
            if (fontHandle != IntPtr.Zero) DeleteObject(fontHandle);
            fontHandle = IntPtr.Zero;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

    }

}
