/*
 * Contract for a filter that returns a processed image for an input image.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace NORDEVEX.Shared.Desktop.Graphics
{
    public interface IFilter
    {

        Image ExecuteFilter(Image inputImage);

    }

}
