using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NORDEVEX.Shared.Controls
{
    /// <summary>
    /// A TextBox that allows the setting of a Watermark.
    /// </summary>
    public class PlaceholderTextBox : TextBox
    {
	    /// <summary>
	    /// Gets or sets the watermark.
	    /// </summary>
	    /// <value>The watermark.</value>
        public string WatermarkText
        {
            get { return watermarkText ?? string.Empty; }

            set
            {
                watermarkText = value;
                UpdateCue();
            }
        }

        private string watermarkText;

        #region Native method declaration(s)

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wp, string lp);

        #endregion
        #region Protected method(s)

	    /// <summary>
	    /// Raises the <see cref="E:System.Windows.Forms.Control.HandleCreated" /> event.
	    /// </summary>
	    /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The cue lives in the native control, so it is sent again whenever a handle is
            // created; text set earlier is only stored.
            UpdateCue();
        }

        #endregion
        #region Private method(s)

        private void UpdateCue()
        {
            const int EM_SETCUEBANNER = 0x1501;
            if (IsHandleCreated)
            {
                // A null text sends nothing.
                if (watermarkText != null)
                    SendMessage(Handle, EM_SETCUEBANNER, (IntPtr)1, watermarkText);
            }
        }

        #endregion
    }
}
