namespace NORDEVEX.Shared.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    using NORDEVEX.Shared.Controls;
    using NORDEVEX.Shared.Desktop;
    using NORDEVEX.Shared.Desktop.Controls;
    using NORDEVEX.Shared.Interfaces;

    /// <summary>
    /// Base class for all forms in Attendance Management application.
    /// By default automatically performs translation, font scaling, 
    /// language switch, cultural format tweaking.
    /// </summary>
    public partial class TamForm : Form
    {
        /// <summary>
        /// Time interval in ms when CheckStateChanged already don't imply updating filtered result
        /// </summary>
        private const int ChangeInterval = 400;

        /// <summary>
        /// Scale factor for all forms
        /// </summary>
        private static float scaleTo = 1f;

        /// <summary>
        /// Quick help tooltip
        /// </summary>
        protected ToolTip toolTip_Help;

        /// <summary>
        /// Flag that only one child in MDI need to scale
        /// </summary>
        protected bool isScaled;

        /// <summary>
        /// Time of the last filter change; MinValue when no change is pending
        /// </summary>
        protected DateTime lastPollTime = DateTime.Now;

        /// <summary>
        /// Gets or sets a Value that determine whether its required to enable the automatic translation
        /// </summary>
        protected bool enableAutoTranslation = true;

        /// <summary>
        /// Timer for polling filter changes
        /// </summary>
        private Timer tmr;
       
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Container for filter controls on the form
        /// </summary>
        private Control filterGroupBox = null;
        
        /// <summary>
        /// List of rules associated with form
        /// </summary>
        private readonly List<FieldCheckRule> validationRules = new List<FieldCheckRule>();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// Initializes a new instance of the <see cref="TamForm"/> class.
        /// </summary>
        public TamForm()
        {
            this.InitializeComponent();
            
            // Setup is checked first, before Settings is read; with no setup the form stays
            // left-to-right.
            if (GlobalSettings.Setup != null && GlobalSettings.Settings.IsRightToLeft)
            {
                this.RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// Gets or sets scale factor for all forms
        /// </summary>
        public static float ScaleTo
        {
            get
            { 
                return scaleTo; 
            }

            set
            {
                scaleTo = value;
            }
        }

        /// <summary>
        /// Gets or sets RightToLeft property; prohibits using RightToLeft property for forms
        /// </summary>
        public sealed override RightToLeft RightToLeft
        {
            get { return base.RightToLeft; }
            set { base.RightToLeft = value; }
        }

        /// <summary>
        /// Gets or sets RightToLeftLayout property; prohibits using RightToLeftLayout property for forms
        /// </summary>
        public sealed override bool RightToLeftLayout
        {
            get { return base.RightToLeftLayout; }
            set { base.RightToLeftLayout = value; }
        }

        /// <summary>
        /// Gets or sets filterGroupBox; contains filter controls
        /// </summary>
        protected Control FilterGroupBox
        {
            get { return this.filterGroupBox; }
            set { this.filterGroupBox = value; }
        }

        /// <summary>
        /// Gets list of validation rules associated with form
        /// </summary>
        protected List<FieldCheckRule> ValidationRules
        {
            get { return this.validationRules; }
        }

        /// <summary>
        /// Override for create params; caches items from form tag that describes position
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                if (GlobalSettings.Setup == null)
                {
                    return base.CreateParams;
                }

                // Vertical allowance for the main window's non-MDI area, used to centre top-level
                // forms. Its value is not derived here.
                const int MdiAvaibleHeight = 123;
                CreateParams cpars = base.CreateParams;

                // Clears bit 0x01000000 from the window style before the handle exists. The style
                // is left alone once the handle is created.
                if (!this.IsHandleCreated)
                {
                    cpars.Style &= ~0x01000000;
                }

                if (GlobalSettings.MainForm != null)
                {
                    // Centres the form horizontally on the main window using the already-scaled
                    // size. For example an 800 px main window and a 300 px form at scale 1.2 give
                    // X = (800 - 360) / 2 = 220.
                    cpars.X = (GlobalSettings.MainForm.Width - (int)(Size.Width * ScaleTo)) / 2;
                    if (Parent == null)
                    {
                        // Top-level forms are centred within the main client height plus the fixed
                        // allowance.
                        cpars.Y = (GlobalSettings.MainForm.ClientSize.Height - (int)(Size.Height * ScaleTo) + MdiAvaibleHeight) / 2;
                    }
                    else if (Parent is MdiClient)
                    {
                    MdiClient parent = (MdiClient)Parent;
                    // MDI children are centred within the MDI client instead.
                    cpars.Y = (parent.Height - (int)(Size.Height * ScaleTo)) / 2;
                    }
                }

                return cpars;
            }
        }
        
        /// <summary>
        /// Gets list of controls of specified type located on the parent
        /// </summary>
        /// <typeparam name="T">type of control</typeparam>
        /// <param name="parent">parent container</param>
        /// <returns>list of controls on the parent</returns>
        public static List<T> GetControls<T>(Control parent)
            where T : Control
        {
            List<T> list = new List<T>();
            foreach (Control item in parent.Controls)
            {
                if (item is T)
                {
                    list.Add(item as T);
                }

                // Recurses into every child, including ones that matched, so nested controls of
                // type T are found at any depth. Parents come before their children in the list.
                list.AddRange(GetControls<T>(item));
            }

            return list;
        }
        
        /// <summary>
        /// Correct DateTimePickers' formats after local culture change
        /// </summary>
        /// <param name="parent">parent control container</param>
        public static void SetDatePickersFormat(Control parent)
        {
            foreach (DateTimePicker dtp in GetControls<DateTimePicker>(parent))
            {
                if (GlobalSettings.Setup != null && GlobalSettings.Settings.IsRightToLeft)
                {
                    dtp.RightToLeftLayout = true;
                }

                // Fixed formats are turned into Custom patterns taken from the current culture, so
                // pickers follow culture changes.
                if (dtp.Format == DateTimePickerFormat.Short)
                {
                    dtp.Format = DateTimePickerFormat.Custom;
                    dtp.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                }
                else if (dtp.Format == DateTimePickerFormat.Time)
                {
                    dtp.Format = DateTimePickerFormat.Custom;
                    // A Time picker whose CustomFormat is "HH:mm" gets the short time pattern, and
                    // any other gets the long one.
                    dtp.CustomFormat = dtp.CustomFormat == "HH:mm" ? CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern : CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                }
                else if (dtp.Format == DateTimePickerFormat.Long)
                {
                    dtp.Format = DateTimePickerFormat.Custom;
                    DateTimeFormatInfo dti = CultureInfo.CurrentCulture.DateTimeFormat;

                    // For Long pickers, a CustomFormat of "G" or "g" is read as a request for date
                    // plus long or short time.
                    switch (dtp.CustomFormat)
                    { 
                        case "G":
                            dtp.CustomFormat = string.Format(
                                "{0} {1}",
                                dti.ShortDatePattern,
                                dti.LongTimePattern);
                            break;
                        case "g":
                            dtp.CustomFormat = string.Format(
                                "{0} {1}",
                                dti.ShortDatePattern,
                                dti.ShortTimePattern);
                            break;
                        default:
                            dtp.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Force popup event and retrieve popup size
        /// </summary>
        /// <param name="tool">Sender</param>
        /// <param name="e">Event</param>
        /// <param name="f">Font for tooltip</param>
        public static void TooltipPopup(ToolTip tool, PopupEventArgs e, Font f)
        {
            string str = tool.GetToolTip(e.AssociatedControl);
            using (Graphics graphics = e.AssociatedControl.CreateGraphics())
            {
                // The bold title font and the body font are cached once in the tooltip's Tag. The
                // draw methods read them from there, so Popup must run before Draw.
                if (tool.Tag == null)
                {
                    tool.Tag = new Font[]
                    {
                        new Font(f, FontStyle.Bold),
                        f
                    };
                }

                Font[] fonts = (Font[])tool.Tag;
                SizeF size = graphics.MeasureString(str, fonts[1]);
                // The padding keeps room for the icon and title row drawn above the body text at y
                // = 28.
                size.Width += 20;
                size.Height += 33;

                SizeF tsize = graphics.MeasureString(tool.ToolTipTitle, fonts[0]);
                // The title is offset by the 16 px icon, so it needs extra width. The popup is as
                // wide as the wider of title and body.
                tsize.Width += 40;

                size.Width = Math.Max(size.Width, tsize.Width);
                
                e.ToolTipSize = size.ToSize();
            }
        }

        /// <summary>
        /// Draw tooltip on a form
        /// </summary>
        /// <param name="tool">Sender</param>
        /// <param name="e">Event</param>
        /// <param name="f">Font for tooltip</param>
        public static void TooltipDraw(ToolTip tool, DrawToolTipEventArgs e, Font f)
        {
            if (GlobalSettings.GetCurrentLanguage != null && GlobalSettings.GetCurrentLanguage() == En_UILanguage.Arabic)
            {
                TooltipDrawArabic(tool, e, f);
                return;
            }

            e.DrawBackground();
            e.DrawBorder();

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            Bitmap icon = SystemIcons.Information.ToBitmap();
            e.Graphics.DrawImage(icon, new Rectangle(7, 7, 16, 16));
            icon.Dispose();

            Font[] fonts = (Font[])tool.Tag;
            SolidBrush brush = new SolidBrush(tool.ForeColor);
            e.Graphics.DrawString(
                tool.ToolTipTitle,
                fonts[0],
                brush,
                25,
                6);
            e.Graphics.DrawString(
                e.ToolTipText,
                fonts[1],
                brush,
                7,
                28);
            brush.Dispose();
        }

        /// <summary>
        /// Draw tooltip on a form in RTL locale
        /// </summary>
        /// <param name="tool">Sender</param>
        /// <param name="e">Event</param>
        /// <param name="f">Font for tooltip</param>
        public static void TooltipDrawArabic(ToolTip tool, DrawToolTipEventArgs e, Font f)
        {
            e.DrawBackground();
            e.DrawBorder();

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // In RTL the icon moves to the right edge and the text is anchored at right-side x
            // positions.
            Bitmap icon = SystemIcons.Information.ToBitmap();
            e.Graphics.DrawImage(icon, new Rectangle(e.Bounds.Right - 20, 7, 16, 16));
            icon.Dispose();

            var sf = (StringFormat)StringFormat.GenericDefault.Clone();
            sf.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            Font[] fonts = (Font[])tool.Tag;
            SolidBrush brush = new SolidBrush(tool.ForeColor);
            e.Graphics.DrawString(
                tool.ToolTipTitle,
                fonts[0],
                brush,
                e.Bounds.Width - 25,
                6,
                sf);
            e.Graphics.DrawString(
                e.ToolTipText,
                fonts[1],
                brush,
                e.Bounds.Width - 7,
                28,
                sf);
            brush.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// Check validation rules associated with form
        /// </summary>
        /// <returns>true if all checks was successful</returns>
        protected bool CheckValidationRules()
        {
            // Only the first rule whose Condition holds is reported. Condition returning true
            // means the field fails.
            FieldCheckRule rule = this.validationRules.Where(r => r.Condition(r.Control)).FirstOrDefault();
            if (rule != null) 
            {
                Messages.Warning(rule.Message);
                rule.Control.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// On load; performs I18N, sets appropriate fonts; captures filter 
        /// </summary>
        /// <param name="e">event</param>
        protected override void OnLoad(EventArgs e)
        {
            // KeyPreview lets the form see Escape before its child controls do.
            this.KeyPreview = true;

            this.BackColor = Color.FromArgb(210, 225, 240);


            // With no setup loaded, all localisation, scaling and help setup is skipped.
            if (GlobalSettings.Setup == null)
            {
                base.OnLoad(e);
                return;
            }

            // pixels to points
            if (!DesignMode)
            {
                float pt;
                using (Graphics g = this.CreateGraphics())
                {
                    // Font sizes are treated as pixels and converted to points for the screen DPI.
                    // For example at 120 DPI, pt = 0.8 and a 10 pt font becomes 8.
                    pt = 96 / g.DpiX;
                }

                if (Math.Abs(pt - 1) > 0.001)
                {
                    List<Control> controls = GetControls<Control>(this);
                    // Each control font is rebuilt from its current size.
                    for (int i = controls.Count - 1; i >= 0; i--)
                    {
                        Control control = controls[i];
                        control.Font = new Font(control.Font.FontFamily, control.Font.Size * pt, control.Font.Style);
                    }

                    this.Font = new Font(this.Font.FontFamily, this.Font.Size * pt, this.Font.Style);
                }

                Opacity = GlobalSettings.Settings.Opacity;

                // Filter handlers are hooked before translation and scaling change any control
                // state.
                this.CaptureFilter();

                if (this.enableAutoTranslation)
                {
                    this.toolTip_Help.ToolTipTitle = GlobalSettings.TrStr(this.toolTip_Help.ToolTipTitle);
                    GlobalSettings.TranslateMe(this, this.toolTip_Help);
                }

                // The isScaled guard stops a second scaling of the same form, which would compound
                // ScaleTo.
                if (!this.isScaled)
                {
                    // AutoScaleMode is switched off so WinForms does not rescale again on top of
                    // the manual ScaleTo.
                    this.AutoScaleMode = AutoScaleMode.None;
                    Scaler.ScaleFont(this, ScaleTo);
                    Scaler.ScaleMe(this, ScaleTo);
                    this.Scale(new SizeF(ScaleTo, ScaleTo));
                    this.isScaled = true;
                }

                SetDatePickersFormat(this);

                if (GlobalSettings.Setup != null && GlobalSettings.Settings.IsRightToLeft)
                {
                    foreach (MyTabControl t in GetControls<MyTabControl>(this))
                    {
                        t.RightToLeftLayout = true;
                    }
                }
            }

            string help = "about NORDEVEX Attendance System";
            // The designer sets Tag to an empty string, which keeps the default keyword.
            if (Tag != null && Tag.ToString().Length > 0)
            {
                help = Tag.ToString();
            }

            HelpProvider hp = new HelpProvider();
            if (!DesignMode)
            {
                if (help.StartsWith(@"http://"))
                {
                    hp.HelpNamespace = help;
                }
                else
                {
                    hp.HelpNamespace = GlobalSettings.GetStartupPath(GlobalSettings.HelpFileName);
                    hp.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                    hp.SetHelpKeyword(this, help);
                }

                hp.SetShowHelp(this, true);
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// On resize perform force form update; that should repaint visibility every time in MDI
        /// </summary>
        /// <param name="e">an event</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (!DesignMode)
            {
                try
                {
                    // Exceptions from the main window's resize handling are swallowed, so a
                    // child's resize never fails on them.
                    GlobalSettings.ChildSizeChanged();
                }
                catch (Exception)
                {
                }
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Handling pressing escape key
        /// </summary>
        /// <param name="e">event args</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // MDI children close themselves. Modal dialogs are dismissed by setting Cancel.
                if (MdiParent != null)
                {
                    Close();
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Sets window icon by getting it from bitmap
        /// </summary>
        /// <param name="iconBitmap">bitmap</param>
        protected void SetIcon(System.Drawing.Bitmap iconBitmap)
        {
            try
            {
                // Failures building the icon leave the current icon unchanged. The form keeps an
                // owned copy, so the native icon made from the bitmap is destroyed.
                IntPtr hicon = iconBitmap.GetHicon();
                this.Icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(hicon).Clone();
                this.ShowIcon = true;
                DestroyIcon(hicon);
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Handlers for Filter events
        /// </summary>
        protected void CaptureFilter()
        {
            if (this.filterGroupBox == null)
            {
                return;
            }

            // The timer polls every 40 ms. FilterChanged runs once no change has come for
            // ChangeInterval ms.
            this.tmr = new Timer() { Interval = 40, Enabled = true };
            this.tmr.Tick += this.PollFilterChanged;

            foreach (CheckBox cb in GetControls<CheckBox>(this.filterGroupBox))
            {
                string label = cb.Tag as string;
                // Checkboxes tagged "don't filter" never trigger a refresh.
                if (label == "don't filter")
                {
                    continue;
                }

                cb.CheckStateChanged += this.TryFilterChanged;
            }

            Dictionary<TextBox, string> textBoxValues = new Dictionary<TextBox, string>();
            foreach (TextBox t in GetControls<TextBox>(this.filterGroupBox))
            {
                // The text at focus time is kept so that leaving the box only refreshes when the
                // text really changed.
                t.GotFocus += (object sender, EventArgs e) => textBoxValues[(TextBox)sender] = ((TextBox)sender).Text;
                t.LostFocus += (object sender, EventArgs e) =>
                    {
                        var tb = (TextBox)sender;
                        if (!textBoxValues.ContainsKey(tb) || textBoxValues[tb] == tb.Text)
                        {
                            return;
                        }

                        this.TryFilterChanged(sender, e);
                    };
                t.TextChanged += (object sender, EventArgs e) =>
                    {
                        // Typing while focused does not refresh. Only changes made in code, when
                        // the box is unfocused, are debounced.
                        if (((TextBox)sender).Focused)
                        {
                            return;
                        }

                        this.TryFilterChanged(sender, e);
                    };
                t.KeyDown += (object sender, KeyEventArgs e) =>
                    {
                        if (e.KeyCode != Keys.Return)
                        {
                            return;
                        }
                        var tb = (TextBox)sender;
                        // Enter refreshes at once, bypassing the delay. It also records the text
                        // so the later LostFocus does not refresh again.
                        textBoxValues[tb] = tb.Text;
                        this.FilterChanged(sender, e);
                    };
            }

            foreach (ComboBox cb in GetControls<ComboBox>(this.filterGroupBox))
            {
                cb.SelectedIndexChanged += this.TryFilterChanged;
            }

            foreach (DateTimePicker dt in GetControls<DateTimePicker>(this.filterGroupBox))
            {
                dt.ValueChanged += this.TryFilterChanged;
            }

            foreach (NumericUpDown nu in GetControls<NumericUpDown>(this.filterGroupBox))
            {
                nu.ValueChanged += this.TryFilterChanged;
            }

            foreach (CheckedComboBox cb in GetControls<CheckedComboBox>(this.filterGroupBox))
            {
                cb.ItemCheck += this.TryFilterChanged;
            }
        }

        /// <summary>
        /// Handle change filter event
        /// </summary>
        protected virtual void FilterChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip_Help = new ToolTip(this.components);
            this.SuspendLayout();
            this.toolTip_Help.BackColor = Color.FromArgb(216, 233, 245);
            this.toolTip_Help.ForeColor = Color.FromArgb(55, 60, 150);
            this.toolTip_Help.OwnerDraw = true;
            this.toolTip_Help.ToolTipIcon = ToolTipIcon.Info;
            this.toolTip_Help.ToolTipTitle = "Quick Help";
            this.toolTip_Help.UseFading = false;
            this.toolTip_Help.Popup += this.ToolTipHelpPopup;
            this.toolTip_Help.Draw += this.ToolTipHelpDraw;
            this.ClientSize = new Size(284, 264);
            this.Name = "TamForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Tag = string.Empty;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Try to call FilterChanged; if user makes fast changes, format control,
        /// wait until he stops
        /// </summary>
        /// <param name="sender">sender that caused an event</param>
        /// <param name="e">event arguments</param>
        private void TryFilterChanged(object sender, EventArgs e)
        {
            Control cb = sender as Control;
            // Events from disabled controls are ignored, so programmatic changes on them never
            // schedule a refresh.
            if (cb != null && !cb.Enabled)
            {
                return;
            }

            // Setting the time restarts the quiet period, so rapid changes delay the refresh until
            // input settles.
            this.lastPollTime = DateTime.Now;
        }

        /// <summary>
        /// Poll filter changed when user doesn't make changes for some time
        /// </summary>
        /// <param name="sender">sender that caused an event</param>
        /// <param name="e">event arguments</param>
        private void PollFilterChanged(object sender, EventArgs e)
        {
            // MinValue means nothing is pending. It is set before FilterChanged runs, so each
            // burst of changes triggers at most one refresh. lastPollTime starts at Now, so one
            // refresh also fires 400 ms after the filter is captured.
            if (this.lastPollTime != DateTime.MinValue
                && this.lastPollTime.AddMilliseconds(ChangeInterval) <= DateTime.Now 
                && !this.IsDisposed)
            {
                this.lastPollTime = DateTime.MinValue;
                this.FilterChanged(sender, e);
            }
        }

        /// <summary>
        /// On quick help show popup event to calculate tooltip size
        /// </summary>       
        private void ToolTipHelpPopup(object sender, PopupEventArgs e)
        {
            TooltipPopup(sender as ToolTip, e, this.Font);
        }

        /// <summary>
        /// On quick help show draw event to draw information
        /// </summary>       
        private void ToolTipHelpDraw(object sender, DrawToolTipEventArgs e)
        {
            TooltipDraw(sender as ToolTip, e, this.Font);
        }
    }
}
