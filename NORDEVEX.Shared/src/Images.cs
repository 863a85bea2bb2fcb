using System.Drawing;

namespace NORDEVEX.Shared
{
    /// <summary>
    /// Images of buttons and glyphs. The art is missing: each is a blank (transparent) 16x16 placeholder.
    /// </summary>
    public static class Images
    {
        public static Bitmap Cancel { get; } = new Bitmap(16, 16);

        public static Bitmap Apply { get; } = new Bitmap(16, 16);

        public static Bitmap history { get; } = new Bitmap(16, 16);
    }
}
