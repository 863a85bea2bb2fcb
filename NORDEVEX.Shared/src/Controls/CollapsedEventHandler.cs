using System.Drawing.Design;

namespace NORDEVEX.Shared.Controls
{
    /// <summary>
    /// The method that will handle the <see cref="Collapsible.Collapsed"/> event of a <see cref="Collapsible"/>.
    /// </summary>
    public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);
}
