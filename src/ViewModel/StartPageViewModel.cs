/*
 * Loads the start page's manufacturer picture. The constructor asks the database access for the
 * manufacturer info and turns its first picture's bytes into a WPF ImageSource. If that gives
 * nothing, it uses an embedded resource bitmap, saved as PNG, instead. GetImageSourceFromFile
 * converts the bytes in both cases. It returns null when the input is null or conversion fails,
 * and that null is what triggers the fallback.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Resources;
using Structure;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    /// <summary>
    /// Represents the view model of the <see cref="View.StartPage"/>
    /// </summary>
    internal class StartPageViewModel : ViewModelBase
    {
        #region Private fields

        /// <summary>
        /// The logger of this instance
        /// </summary>
        private readonly Infrastructure.Logging.ILogger _logger;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the manufacturer picture
        /// </summary>
        public ImageSource ManufacturerPicture { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageViewModel"/> class.
        /// </summary>
        public StartPageViewModel(DatabaseAccess databaseAccess, LoggingController loggingController)
        {
            _logger = loggingController.Factory.CreateForType<StartPageViewModel>();
            ManufacturerInfo manufacturerInfo = databaseAccess.GetManufacturerInfo();

            // GetPicture(0) is called twice, once to test and once to read. If the info or its
            // picture is null, this branch is skipped and the fallback below supplies the image.
            if (manufacturerInfo != null && manufacturerInfo.GetPicture(0) != null)
            {
                ManufacturerPicture = GetImageSourceFromFile(manufacturerInfo.GetPicture(0).BinaryContent);
            }

            // Also reached when a picture exists but its bytes could not be converted, because
            // conversion errors come back as null.
            if (ManufacturerPicture == null)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Resource.StartPage.Save(memoryStream, ImageFormat.Png);
                    // The conversion runs inside the using block, while the stream still holds the
                    // encoded PNG bytes.
                    ManufacturerPicture = GetImageSourceFromFile(memoryStream.GetBuffer());
                }
            }
        }

        /// <summary>
        /// Gets the image source from file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        private ImageSource GetImageSourceFromFile(byte[] file)
        {
            try
            {
                if (file != null)
                {
                    ImageSourceConverter converter = new ImageSourceConverter();
                    ImageSource imageSource = (ImageSource)converter.ConvertFrom(file);

                    if (imageSource != null)
                    {
                        return imageSource;
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the exception message is logged. Execution then falls through to return
                // null, so callers see a failure the same way as null input.
                this._logger.Error("GetImageSourceFromFile: " + exception.Message);
            }

            return null;
        }
    }
}
