/*
 * A node in a tree of differences, holding a name, a DiffEnum status and child nodes. It starts
 * expanded, with no children.
 */
using System.Collections.Generic;

namespace NORDEVEX.Shared.Desktop.WPF
{
    public class DiffTreeViewModel
    {
        public DiffTreeViewModel(string name, DiffEnum status)
        {
            this.Name = name;
            this.DiffStatus = status;
            this.IsExpanded = true;
            this.Differences = new List<DiffTreeViewModel>();
        }
        public bool IsExpanded { get; set; }

        public bool IsSelected { get; set; }

        public string Name { get; set; }

        public DiffEnum DiffStatus { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so children can be added straight away.
        /// </summary>
        public List<DiffTreeViewModel> Differences { get; set; }
    }
}
