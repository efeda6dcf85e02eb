/*
 * Turns a bound Article or PictureSearchItem into an image. It loads the picture bytes from the
 * shared database access object by picture id and database label, then decodes them with an
 * ImageSourceConverter. Any other value, a missing image or any exception yields null, so the
 * binding shows no image instead of failing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Dial.PlugInComponents.Model;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Model;

namespace Dial.PlugIns.Standard.Offline.Converter
{
	public class PictureIdToImageConverter : IValueConverter
	{
		private readonly ImageSourceConverter _converter = new ImageSourceConverter();
		private readonly DatabaseAccess _databaseAccess = DatabaseAccess.GetInstance();

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			try
			{
				var article = value as Article;
				if (article != null)
				{
					var image = _databaseAccess.LoadImageFile(article.Picture, article.Database.Label);
					if (image == null)
					{
						return null;
					}

					return (ImageSource)_converter.ConvertFrom(image.BinaryContent);
				}

				var pictureSearchItem = value as PictureSearchItem;
				if (pictureSearchItem != null)
				{
					var image = _databaseAccess.LoadImageFile(pictureSearchItem.PictureId, pictureSearchItem.DatabaseLabel);
					if (image == null)
					{
						return null;
					}

					return (ImageSource)_converter.ConvertFrom(image.BinaryContent);
				}

				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			CultureInfo culture)
		{
			// Only one-way binding is supported; converting back throws.
			throw new NotImplementedException();
		}
	}
}
