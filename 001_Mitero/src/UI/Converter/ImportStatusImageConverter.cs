using System;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Media.Imaging;
using QuadaVan.Commons;

namespace Mitero.UI.Converter
{
	public class ImportStatusImageConverter : IValueConverter
	{
		/// <summary>
		/// Each call builds a new WPF bitmap from the resource's GDI handle.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The boxed value must be this enum; null or another type throws here.
			EnumImportStatus statut = (EnumImportStatus)value;

			 // OK and WARNING get their own icon; any other status shows the error icon.
			 if (statut == EnumImportStatus.OK ) 
				return Imaging.CreateBitmapSourceFromHBitmap(Properties.MiteroRes.OK16.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			 else if (statut == EnumImportStatus.WARNING)
				 return Imaging.CreateBitmapSourceFromHBitmap(Properties.MiteroRes.Warning16.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			 else
				 return Imaging.CreateBitmapSourceFromHBitmap(Properties.MiteroRes.Error16.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			 
		}

		/// <summary>
		/// Status images are display only and never converted back.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			object result = "";
			return result;
		}
	}
}
