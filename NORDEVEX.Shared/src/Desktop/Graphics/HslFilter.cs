/*
 * Shifts the hue, saturation and lightness of 24- and 32-bit RGB images. Each pixel is converted
 * to HSL on a 0–255 scale, the configured offsets are added, and the result is converted back. The
 * work happens on a new Bitmap copy, so the input image stays as it is; other pixel formats come
 * back unchanged as the same object. Hue is an offset in degrees, while Saturation and Lightness
 * are percentages from -100 to 100 that scale to at most ±127 on the 0–255 scale.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace NORDEVEX.Shared.Desktop.Graphics
{
    public class HslFilter : BasicFilter
    {

        #region Properties

        private double hue;
        public double Hue
        {
            get { return hue; }
            // The setter wraps any value into [0, 360): -30 becomes 330, and 725 becomes 5.
            set
            {
                hue = value;
                while (hue < 0) { hue += 360; }
                while (hue >= 360) { hue -= 360; }
            }
        }

        private double saturation;
        public double Saturation
        {
            get { return saturation; }
            set
            {
                // Values outside -100..100 are ignored, and the previous value stays.
                if (value >= -100 & value <= 100) { saturation = value; }
            }
        }

        private double lightness;
        public double Lightness
        {
            get { return lightness; }
            set
            {
                if (value >= -100 & value <= 100) { lightness = value; }
            }
        }

        #endregion

        public override Image ExecuteFilter(Image img)
        {
            switch (img.PixelFormat)
            {
                // Grayscale, 48-bit and all other formats are returned as the very same image,
                // unchanged.
                case PixelFormat.Format16bppGrayScale:
                    return img;


                case PixelFormat.Format24bppRgb:
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppArgb:
                    return ExecuteRgb8(img);


                case PixelFormat.Format48bppRgb:
                    return img;

                default:
                    return img;
            }
        }

        private Image ExecuteRgb8(Image img)
        {
            // Copy of the input with its resolution carried over; only the copy is edited and
            // returned.
            Bitmap bmp = new Bitmap(img);
            bmp.SetResolution(img.HorizontalResolution, img.VerticalResolution);
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, img.PixelFormat);
            // Bytes per pixel: 3 for 24bpp and 4 for the 32-bit formats, whose fourth byte is
            // never written.
            int pixelSize = Image.GetPixelFormatSize(img.PixelFormat) / 8;
            IntPtr ptr = bmd.Scan0;
            // Rows may be padded, so offsets use Stride rather than width times pixel size.
            int bytes = bmd.Stride * bmp.Height;
            byte[] pixels = new byte[bytes];
            // The whole locked buffer is copied into a managed array, edited there, and copied
            // back at the end.
            Marshal.Copy(ptr, pixels, 0, bytes);
            long offset = 0;
            double rr = 0;
            double gg = 0;
            double bb = 0;
            double per = 0;
            double temp1 = 0;
            double temp2 = 0;
            double delta_R = 0;
            double delta_Max = 0;
            double delta = 0;
            double H = 0;
            double S = 0;
            double L = 0;

            for (int row = 0; row <= bmp.Height - 1; row++)
            {
                for (int column = 0; column <= bmp.Width - 1; column++)
                {
                    offset = row * bmd.Stride + column * pixelSize;
                    // Pixels are stored blue, green, red in memory, so red sits at offset + 2.
                    rr = pixels[offset + 2];
                    gg = pixels[offset + 1];
                    bb = pixels[offset];
                    // per ends up as the smallest channel and temp2 as the largest. temp1 is the
                    // base hue of the largest channel (0 red, 120 green, 240 blue), and delta_R is
                    // the difference of the other two in hue order.
                    per = rr;
                    if (gg < per) { per = gg; }
                    if (bb < per) { per = bb; }
                    temp2 = rr;
                    temp1 = 0;
                    delta_R = gg - bb;
                    if (gg > temp2)
                    {
                        temp2 = gg;
                        temp1 = 120;
                        delta_R = bb - rr;
                    }
                    if (bb > temp2)
                    {
                        temp2 = bb;
                        temp1 = 240;
                        delta_R = rr - gg;
                    }
                    // Lightness is the mean of max and min. Saturation divides the spread by max +
                    // min in the dark half and by 510 - (max + min) in the light half. For pure
                    // red (255, 0, 0): delta 255, sum 255 and L 127.5, so S = 255 * 255 / 255 =
                    // 255 and H = 0.
                    delta = temp2 - per;
                    delta_Max = temp2 + per;
                    L = 0.5 * delta_Max;
                    // Equal channels mean a gray pixel, with no hue or saturation.
                    if (Math.Abs(delta) < 0.0001)
                    {
                        H = 0;
                        S = 0;
                    }
                    else
                    {
                        if (L < 127.5)
                        {
                            S = 255 * delta / delta_Max;
                        }
                        else
                        {
                            S = 255 * delta / (510 - delta_Max);
                        }
                        // Hue is the base angle plus 60 degrees times the other-channel difference
                        // divided by the spread, wrapped into [0, 360).
                        H = temp1 + 60 * delta_R / delta;
                        if (H < 0) { H += 360; }
                        if (H >= 360) { H -= 360; }
                    }
                    // Both H and Hue are below 360, so one subtraction is enough to wrap the sum.
                    H += Hue;
                    if (H >= 360) { H -= 360; }
                    // The percentage is scaled to the 0–255 range, so Saturation 50 adds 63.5; the
                    // result is clamped to 0..255.
                    S += (127 * Saturation / 100);
                    if (S < 0) { S = 0; }
                    if (S > 255) { S = 255; }
                    L += (127 * lightness / 100);
                    if (L < 0) { L = 0; }
                    if (L > 255) { L = 255; }
                    // Zero saturation gives gray, with every channel equal to L.
                    if (Math.Abs(S) < 0.0001)
                    {
                        rr = L;
                        gg = L;
                        bb = L;
                    }
                    else
                    {
                        if (L < 127.5)
                        {
                            // 0.00392156862745098 is 1/255, so this is q = L * (1 + S/255) in the
                            // dark half and L + S - L*S/255 in the light half; temp2 is then p =
                            // 2L - q.
                            temp1 = 0.00392156862745098 * L * (255 + S);
                        }
                        else
                        {
                            temp1 = L + S - 0.00392156862745098 * S * L;
                        }
                        temp2 = 2 * L - temp1;
                        // Each channel samples the same piecewise curve at an offset hue: red at H
                        // + 120, green at H, blue at H - 120. The curve rises from p to q over
                        // 0–60 degrees, stays at q up to 180, falls back over 180–240 and stays at
                        // p after that; 0.016666666666666666 is 1/60.
                        per = H + 120;
                        if (per >= 360) { per -= 360; }
                        if (per < 60)
                        {
                            rr = temp2 + (temp1 - temp2) * per * 0.016666666666666666;
                        }
                        else if (per < 180)
                        {
                            rr = temp1;
                        }
                        else if (per < 240)
                        {
                            rr = temp2 + (temp1 - temp2) * (4 - per * 0.016666666666666666);
                        }
                        else
                        {
                            rr = temp2;
                        }
                        per = H;
                        if (per < 60)
                        {
                            gg = temp2 + (temp1 - temp2) * per * 0.016666666666666666;
                        }
                        else if (per < 180)
                        {
                            gg = temp1;
                        }
                        else if (per < 240)
                        {
                            gg = temp2 + (temp1 - temp2) * (4 - per * 0.016666666666666666);
                        }
                        else
                        {
                            gg = temp2;
                        }
                        per = H - 120;
                        if (per < 0) { per += 360; }
                        if (per < 60)
                        {
                            bb = temp2 + (temp1 - temp2) * per * 0.016666666666666666;
                        }
                        else if (per < 180)
                        {
                            bb = temp1;
                        }
                        else if (per < 240)
                        {
                            bb = temp2 + (temp1 - temp2) * (4 - per * 0.016666666666666666);
                        }
                        else
                        {
                            bb = temp2;
                        }
                    }
                    // Pure red comes back unchanged: q = 255 and p = 0, so red samples 120 and
                    // gets 255, green samples 0 and gets 0, and blue samples 240 and gets 0.
                    // Convert.ToByte rounds each double to the nearest whole value.
                    pixels[offset + 2] = Convert.ToByte(rr);
                    pixels[offset + 1] = Convert.ToByte(gg);
                    pixels[offset] = Convert.ToByte(bb);
                }
            }
            // The edited bytes go back into the locked buffer before UnlockBits commits them to
            // the copy.
            Marshal.Copy(pixels, 0, ptr, bytes);
            bmp.UnlockBits(bmd);
            return bmp;
        }


    }
}
