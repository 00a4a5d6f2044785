/*
 * Turns an import status into a 16-pixel icon for WPF: OK gives the OK image, WARNING the warning
 * image, and any other value the error image. Each resource bitmap is converted to a BitmapSource
 * through a GDI handle, and that handle is released at once.
 */
using System;
using System.Windows.Data;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Imaging;
using QuadaVan.Commons;

namespace Mitero.UI.Converter
{
	public class ImportStatusImageConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			EnumImportStatus statut = (EnumImportStatus)value;

			 if (statut == EnumImportStatus.OK ) 
				return ToBitmapSource(Properties.MiteroRes.OK16);
			 else if (statut == EnumImportStatus.WARNING)
				 return ToBitmapSource(Properties.MiteroRes.Warning16);
			 else
				 return ToBitmapSource(Properties.MiteroRes.Error16);
			 
		}

		/// <summary>
		/// Native GDI call used to free the handle that GetHbitmap creates.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		private static BitmapSource ToBitmapSource(System.Drawing.Bitmap bitmap)
		{
			// GetHbitmap creates a new GDI bitmap handle that the caller owns, so it must be
			// deleted here.
			IntPtr hBitmap = bitmap.GetHbitmap();
			try
			{
				return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			}
			finally
			{
				// Runs even if the conversion throws, so GDI handles don't pile up each time the
				// binding refreshes.
				DeleteObject(hBitmap);
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			object result = "";
			return result;
		}
	}
}
