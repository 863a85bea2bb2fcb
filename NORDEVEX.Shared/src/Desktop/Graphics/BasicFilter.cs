using System.Drawing;

namespace NORDEVEX.Shared.Desktop.Graphics
{
    /// <summary>
    /// Base of the image filters.
    /// </summary>
    public abstract class BasicFilter : IFilter
    {
        public abstract Image ExecuteFilter(Image inputImage);
    }
}
