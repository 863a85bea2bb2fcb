/*
 * Typed list of wizard pages tied to one Wizard, whose PageIndex it moves as pages are inserted or
 * removed. The file also holds the arguments passed to wizard page events and a design-time
 * designer that adds a Remove Page command. Inserting a page makes it current, and removing pages
 * keeps PageIndex pointing at a remaining page or -1. The designer removes a page inside one
 * designer transaction and goes through the collection, so the PageIndex update runs.
 */
using System;
using System.Collections;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using NORDEVEX.Shared.Wizard;

namespace NORDEVEX.Shared.Desktop.Controls.Wizard
{
    public class PageCollection : CollectionBase
    {
        /// <summary>
        /// Wizard whose PageIndex the insert and remove hooks update; set by the constructor and
        /// never replaced.
        /// </summary>
        private readonly NORDEVEX.Shared.Wizard.Wizard parent;

        public PageCollection(NORDEVEX.Shared.Wizard.Wizard parent)
        {
            this.parent = parent;
        }

        public NORDEVEX.Shared.Wizard.Wizard Parent
        {
            get { return parent; }
        }

        public NORDEVEX.Shared.Wizard.WizardPage this[int index]
        {
            // Cast from the untyped inner list; the setter goes through CollectionBase's set
            // hooks, not the insert hook, so it leaves PageIndex alone.
            get { return (NORDEVEX.Shared.Wizard.WizardPage)List[index]; }
            set { List[index] = value; }
        }

        public int Add(NORDEVEX.Shared.Wizard.WizardPage value)
        {
            return List.Add(value);
        }

        /// <summary>
        /// Pages are added one at a time, so each one runs the insert hook and the last page in the
        /// array ends up current; a null array throws at the foreach.
        /// </summary>
        public void AddRange(NORDEVEX.Shared.Wizard.WizardPage[] pages)
        {
            foreach (var page in pages) Add(page);
        }

        public int IndexOf(NORDEVEX.Shared.Wizard.WizardPage value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, NORDEVEX.Shared.Wizard.WizardPage value)
        {
            List.Insert(index, value);
        }

        public void Remove(NORDEVEX.Shared.Wizard.WizardPage value)
        {
            List.Remove(value);
        }

        public bool Contains(NORDEVEX.Shared.Wizard.WizardPage value)
        {
            return List.Contains(value);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            // Every insert, Add included, makes the inserted page current: adding a fourth page
            // sets PageIndex to 3.
            parent.PageIndex = index;
        }

        /// <summary>
        /// Removing the current page selects the page that moved into its slot, or the new last
        /// page. Removing index 2 of 3 selects 1; emptying the list sets -1. Removing a page before
        /// the current one keeps the current page, one index lower.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            if (index < parent.PageIndex)
            {
                parent.PageIndex--;
                return;
            }
            if (parent.PageIndex != index) return;
            // InnerList.Count is already the count after the removal at this point.
            if (index < InnerList.Count)
                parent.PageIndex = index;
            else
                parent.PageIndex = InnerList.Count - 1;
        }
    }

    /// <summary>
    /// Index and collection of a wizard page for page event handlers; the page is looked up from
    /// the index on each read.
    /// </summary>
    public class PageEventArgs : EventArgs
    {
        private readonly PageCollection pages;

        public PageEventArgs(int index, PageCollection pages)
        {
            page = index;
            this.pages = pages;
        }

        public NORDEVEX.Shared.Wizard.WizardPage Page
        {
            get
            {
                // An index of -1 or one past the end yields null instead of throwing.
                if (page >= 0 && page < pages.Count)
                {
                    return pages[page];
                }
                return null;
            }
            set
            {
                // Only a page already in the collection can be assigned, and the index becomes its
                // position; any other page throws ArgumentOutOfRangeException.
                if (pages.Contains(value))
                {
                    page = pages.IndexOf(value);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("value", value, "The page you tried to set was not found in the wizard.");
                }
            }
        }

        private int page;

        public int PageIndex
        {
            get { return page; }
        }

        /// <summary>
        /// Starts false; handlers may set it.
        /// </summary>
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Design-time designer for wizard pages: a container for child controls with a Remove Page
    /// verb.
    /// </summary>
    public class WizardPageDesigner : ParentControlDesigner
    {
        public override DesignerVerbCollection Verbs
        {
            get
            {

                // A new verb collection is built on each read.
                return new DesignerVerbCollection { new DesignerVerb("Remove Page", HandleRemovePage) };
            }
        }

        private void HandleRemovePage(object sender, EventArgs e)
        {
            NORDEVEX.Shared.Wizard.WizardPage wzdPage = Control as NORDEVEX.Shared.Wizard.WizardPage;
            var dh = (IDesignerHost)GetService(typeof(IDesignerHost));
            var changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            // All changes run inside one designer transaction, so the removal is undone as one
            // unit.
            DesignerTransaction dt = dh.CreateTransaction("Remove Page");

            // A page hosted by a Wizard leaves Pages first, which moves PageIndex through
            // OnRemoveComplete. It then leaves Controls and is destroyed by the host. A page
            // without a Wizard parent is only disposed.
            NORDEVEX.Shared.Wizard.Wizard wzd = wzdPage.Parent as NORDEVEX.Shared.Wizard.Wizard;
            if (wzd != null)
            {
                // Changing and changed notifications bracket the edit so the designer records it.
                changeService.OnComponentChanging(wzd, null);
                wzd.Pages.Remove(wzdPage);
                wzd.Controls.Remove(wzdPage);
                changeService.OnComponentChanged(wzd, null, null, null);
                dh.DestroyComponent(wzdPage);
            }
            else
            {
                changeService.OnComponentChanging(wzdPage, null);
                wzdPage.Dispose();
                changeService.OnComponentChanged(wzdPage, null, null, null);
            }
            dt.Commit();
        }
    }
}
