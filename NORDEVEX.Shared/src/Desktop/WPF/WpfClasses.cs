/*
 * Helpers for opening WPF windows from a Windows Forms host, and for turning image bytes into a
 * WPF ImageSource. Both ShowWindow overloads create the window, apply its WindowBackground style,
 * set a different font for Arabic, run an optional init callback and enable modeless keyboard
 * interop. The two-type overload also binds a new view model and shows the window. The one-type
 * overload returns the window without showing it.
 */
using NORDEVEX.Shared.Desktop.WPF.Converters;
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Media;

namespace NORDEVEX.Shared.Desktop.WPF
{
    public static class WpfClasses
    {
        public static void ShowWindow<TView, TViewModel>(Action<TView, TViewModel> init = null)
            where TView : Window, new()
            where TViewModel : class, new()
        {

            var view = new TView();
            var viewModel = new TViewModel();
            view.DataContext = viewModel;
            view.Style = (Style)view.Resources["WindowBackground"];

            if (GlobalSettings.GetCurrentLanguage() == En_UILanguage.Arabic)
            {
                view.FontFamily = new System.Windows.Media.FontFamily("Arian AMU");
            }

            // The callback runs after the defaults are set, so it can override the style, font or
            // DataContext.
            init?.Invoke(view, viewModel);

            ElementHost.EnableModelessKeyboardInterop(view);
            view.Show();

        }

        public static TView ShowWindow<TView>(Action<TView> init = null)
           where TView : Window, new()
        {

            var view = new TView();
            view.Style = (Style)view.Resources["WindowBackground"];

            if (GlobalSettings.GetCurrentLanguage() == En_UILanguage.Arabic)
                view.FontFamily = new System.Windows.Media.FontFamily("Arian AMU");


            init?.Invoke(view);

            ElementHost.EnableModelessKeyboardInterop(view);
            return view;
        }

        public static ImageSource BytearrayToImage(this byte[] bytearray)
        {

            // Null or empty input gives null instead of throwing.
            if (bytearray == null || bytearray.Length == 0)
            {
                return null;
            }
            Bitmap bitmap;
            using (var ms = new MemoryStream(bytearray))
            {
                using (var imageTemp = Image.FromStream(ms))
                {
                    // Copying into a new Bitmap frees it from the stream, which GDI+ needs open
                    // for as long as an image loaded from it is in use.
                    bitmap = new Bitmap(imageTemp);
                }
            }

            // The image is read into memory when converted, so the bitmap can go.
            using (bitmap)
            {
                return bitmap.ToBitmapImage();
            }
        }



    }
}
