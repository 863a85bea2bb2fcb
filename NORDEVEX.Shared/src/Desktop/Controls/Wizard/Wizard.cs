using System.Windows.Forms;
using NORDEVEX.Shared.Desktop.Controls.Wizard;

namespace NORDEVEX.Shared.Wizard
{
    /// <summary>
    /// Shows one page of its Pages at a time: the page at PageIndex fills the wizard, the others
    /// are hidden.
    /// </summary>
    public class Wizard : Control
    {
        private int pageIndex = -1;

        public Wizard()
        {
            this.Pages = new PageCollection(this);
        }

        public PageCollection Pages { get; private set; }

        /// <summary>
        /// Index of the page shown; -1 shows none.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return this.pageIndex;
            }

            set
            {
                this.pageIndex = value;
                WizardPage current = value >= 0 && value < this.Pages.Count ? this.Pages[value] : null;
                if (current != null && !this.Controls.Contains(current))
                {
                    current.Dock = DockStyle.Fill;
                    this.Controls.Add(current);
                }

                // Pages removed from Pages but still among the controls are hidden too.
                foreach (Control page in this.Controls)
                {
                    if (page is WizardPage)
                    {
                        page.Visible = page == current;
                    }
                }
            }
        }
    }

    /// <summary>
    /// One page of a <see cref="Wizard"/>; holds the page's controls.
    /// </summary>
    [System.ComponentModel.Designer(typeof(WizardPageDesigner))]
    public class WizardPage : Panel
    {
    }
}
