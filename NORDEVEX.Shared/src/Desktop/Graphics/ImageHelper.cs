/*
 * Picks image files with an open-file dialog and shrinks images to fit a square box while keeping
 * their aspect ratio. Non-JPEG targets are re-encoded through a memory stream and turned into a
 * thumbnail. JPEG targets go through ImageHandler.Save, which redraws at high quality onto a
 * 24-bit RGB bitmap and encodes at a given quality. Both dialog helpers return null unless the
 * dialog ends with OK; photos use a 360-pixel box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace NORDEVEX.Shared.Desktop.Graphics
{
    public class ImageHelper
    {
        public static Image GetSelectedImage(int resize)
        {
           using (OpenFileDialog fileDialog = new OpenFileDialog())
           {
               fileDialog.Multiselect = false;
               fileDialog.Filter = "Image files|*.jpg;*.png;*.gif;*.bmp";

               // The chosen file is loaded, fitted inside a resize-by-resize box and re-encoded as
               // PNG.
               return fileDialog.ShowDialog() != DialogResult.OK ? null : ResizeImage(resize, fileDialog.FileName, ImageFormat.Png);
           }
        }


        public static Image GetSelectedPhoto()
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Multiselect = false;
                fileDialog.Filter = "Image files|*.jpg;*.png;*.gif;*.bmp";

                return fileDialog.ShowDialog() != DialogResult.OK ? null : ResizeImage(360, fileDialog.FileName, ImageFormat.Jpeg);
            }
        }

        public static Image ResizePhoto(string fileName)
        {
            return ResizeImage(360, fileName, ImageFormat.Jpeg);
        }

        public static Image ResizeImage(int resize, Image bmp, ImageFormat imageFormat)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            var thumbnailSize = bmp.Size;

            // Images already within the box keep their size and are not enlarged; otherwise the
            // longer side becomes resize. With resize 360, 1200x800 gives 360x240 and 800x1200
            // gives 240x360, and a square goes through the landscape branch.
            if (bmp.Height > resize || bmp.Width > resize)
            {
                if (bmp.Height > bmp.Width) // Portrait
                {
                    thumbnailSize = new Size((int)(bmp.Width / ((double)bmp.Height / resize)), resize);
                }
                else //Landscape
                {
                    thumbnailSize = new Size(resize,(int)(bmp.Height / ((double)bmp.Width / resize)));
                }
            }

            if (imageFormat.Guid == ImageFormat.Jpeg.Guid)
            {
                // JPEG output comes from ImageHandler.Save at quality 75, fitted to the size just
                // computed.
                return ImageHandler.Save(bmp, thumbnailSize.Width, thumbnailSize.Height, 75);
              
            }
            else
            {
                // Round trip through the requested format before making the thumbnail; the
                // reloaded image is disposed once GetThumbnailImage has returned its own new
                // image.
                bmp.Save(stream, imageFormat);
                stream.Position = 0;
                using (Image result = Image.FromStream(stream))
                {
                    return result.GetThumbnailImage(thumbnailSize.Width, thumbnailSize.Height, null, IntPtr.Zero);
                }
            }
        }

        private static Image ResizeImage(int resize,  string fileName, ImageFormat imageFormat)
        {
            // The image loaded from the file is disposed after resizing; the returned image comes
            // from a stream or a thumbnail, not from the file.
            using (Image bmp = Image.FromFile(fileName))
            {
               return ResizeImage(resize, bmp, imageFormat);
            }
        }

        public class ImageHandler
        {
            public static Image Save(Image image, int maxWidth, int maxHeight, int quality)
            {
                // Get the image's original width and height
                int originalWidth = image.Width;
                int originalHeight = image.Height;

                // To preserve the aspect ratio
                float ratioX = (float)maxWidth / originalWidth;
                float ratioY = (float)maxHeight / originalHeight;
                // The smaller scale wins so that both limits hold: 1200x800 into 360x360 gives
                // ratios 0.3 and 0.45, so 0.3 is used and the result is 360x240.
                float ratio = Math.Min(ratioX, ratioY);

                // New width and height based on aspect ratio
                int newWidth = (int)(originalWidth * ratio);
                int newHeight = (int)(originalHeight * ratio);

                // Convert other formats (including CMYK) to RGB.
                Bitmap newImage = new Bitmap(newWidth, newHeight, PixelFormat.Format24bppRgb);

                // Draws the image in the specified size with quality mode set to HighQuality
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(newImage))
                {
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.DrawImage(image, 0, 0, newWidth, newHeight);
                }

                // Get an ImageCodecInfo object that represents the JPEG codec.
                ImageCodecInfo imageCodecInfo = GetEncoderInfo(ImageFormat.Jpeg);

                // Create an Encoder object for the Quality parameter.
                System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Quality;

                // Create an EncoderParameters object. 
                EncoderParameters encoderParameters = new EncoderParameters(1);

                // Save the image as JPEG with the quality level.
                EncoderParameter encoderParameter = new EncoderParameter(encoder, (long)quality);
                encoderParameters.Param[0] = encoderParameter;
                // The stream stays open because an Image from Image.FromStream needs its stream
                // for as long as the image is in use; the drawn bitmap is disposed once it is
                // encoded.
                MemoryStream ms = new MemoryStream();
                newImage.Save(ms, imageCodecInfo, encoderParameters);
                newImage.Dispose();
                ms.Position = 0;
                return Image.FromStream(ms);
            }

            private static ImageCodecInfo GetEncoderInfo(ImageFormat format)
            {
                // Scans the installed decoders for one whose FormatID equals the format's Guid;
                // returns null when none matches.
                foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
                {
                    if (codec.FormatID == format.Guid)
                    {
                        return codec;
                    }
                }
                return null;
            }
        }
        
    }
}
