using System;

namespace NORDEVEX.Shared.Controls
{
    /// <summary>
    /// Data of the Collapsed event.
    /// </summary>
    public class CollapsedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Data of the Collapsing event.
    /// </summary>
    public class CollapsingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Data of the Expanded event.
    /// </summary>
    public class ExpandedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Data of the Expanding event.
    /// </summary>
    public class ExpandingEventArgs : EventArgs
    {
    }
}
