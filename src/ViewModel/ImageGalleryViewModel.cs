/*
 * Shows an article's main picture and up to three additional pictures in a gallery, loading each
 * image by id from the article's database and turning its bytes into a WPF image.
 * LoadArticlePictures must run first. It stores the article that LoadPicture later uses to pick
 * the database, fills the main area and the four thumbnail slots, and decides which slots are
 * visible. The thumbnail commands copy a slot's image into the main area. The main-picture command
 * only raises ShowImage with the stored article, so a subscriber can display it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Dial.Infrastructure.Logging;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugInComponents.Model;
using Structure;
using Article = Dial.PlugInComponents.Model.Article;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    public class ImageGalleryViewModel : ViewModelBase
    {
        #region private members

        private ILogger _logger;

        /// <summary>
        /// Source of the per-database accessors that LoadPicture reads picture files from.
        /// </summary>
        private readonly DatabaseAccess _databaseAccess;
        /// <summary>
        /// Turns the raw bytes of a picture file into an ImageSource, and one instance is reused
        /// for every load.
        /// </summary>
        private readonly ImageSourceConverter _converter;

        /// <summary>
        /// Set by LoadArticlePictures and read in two places: LoadPicture uses it to choose the
        /// database, and PictureClickCommand sends it as the event payload.
        /// </summary>
        private Article _article;

        private ImageSource _articlePicture;
        private int _picture1Id;
        private int _picture2Id;
        private int _picture3Id;
        private int _picture4Id;

        private int _selectedPictureId;

        #endregion

        #region bindings    

        /// <summary>
        /// Picture shown in the large main area; it starts as the article's main picture and is
        /// replaced when a thumbnail is clicked.
        /// </summary>
        public ImageSource ArticlePicture
        {
            get => _articlePicture;  
            set
            {
                _articlePicture = value;
                RaisePropertyChanged(() => ArticlePicture);
            }
        }
        private Visibility _picture2Visibility;
        public Visibility Picture2Visibility { get => _picture2Visibility; set { _picture2Visibility = value; RaisePropertyChanged(() => Picture2Visibility); } }
        private Visibility _picture3Visibility;
        public Visibility Picture3Visibility { get => _picture3Visibility; set { _picture3Visibility = value; RaisePropertyChanged(() => Picture3Visibility); } }
        private Visibility _picture4Visibility;
        public Visibility Picture4Visibility { get => _picture4Visibility; set { _picture4Visibility = value; RaisePropertyChanged(() => Picture4Visibility); } }
        private Visibility _thumbnailVisibility;
        /// <summary>
        /// Visible only when the article has at least one additional picture; otherwise the whole
        /// thumbnail row is hidden.
        /// </summary>
        public Visibility ThumbnailVisibility { get => _thumbnailVisibility; set { _thumbnailVisibility = value; RaisePropertyChanged(() => ThumbnailVisibility); } }

        private ImageSource _picture1;
        public ImageSource Picture1 { get => _picture1; set { _picture1 = value; RaisePropertyChanged(() => Picture1); } }
        private ImageSource _picture2;
        public ImageSource Picture2 { get => _picture2; set { _picture2 = value; RaisePropertyChanged(() => Picture2); } }
        private ImageSource _picture3;
        public ImageSource Picture3 { get => _picture3; set { _picture3 = value; RaisePropertyChanged(() => Picture3); } }
        private ImageSource _picture4;
        public ImageSource Picture4 { get => _picture4; set { _picture4 = value; RaisePropertyChanged(() => Picture4); } }

        #endregion

        #region commands

        public ICommand Picture1ClickCommand { get; set; }
        public ICommand Picture2ClickCommand { get; set; }
        public ICommand Picture3ClickCommand { get; set; }
        public ICommand Picture4ClickCommand { get; set; }

        public ICommand PictureClickCommand { get; set; }

        #endregion

        #region events

        /// <summary>
        /// Raised with the current article, not with the picture currently shown, when the main
        /// picture is clicked.
        /// </summary>
        public event Action<Article> ShowImage;
        private void InvokeShowImage(Article article)
        {
            ShowImage?.Invoke(article);
        }

        #endregion

        #region initialization

        public ImageGalleryViewModel(DatabaseAccess databaseAccess, LoggingController loggingController)
        {
            _databaseAccess = databaseAccess;
            _logger = loggingController.Factory.CreateForType<ImageGalleryViewModel>();
            _converter = new ImageSourceConverter();

            // Each thumbnail command passes its slot's current image, so a click on an empty slot
            // does nothing because ShowPicture ignores null.
            Picture1ClickCommand = new RelayCommand(x => ShowPicture(Picture1, _picture1Id));
            Picture2ClickCommand = new RelayCommand(x => ShowPicture(Picture2, _picture2Id));
            Picture3ClickCommand = new RelayCommand(x => ShowPicture(Picture3, _picture3Id));
            Picture4ClickCommand = new RelayCommand(x => ShowPicture(Picture4, _picture4Id));
            PictureClickCommand = new RelayCommand(x => InvokeShowImage(_article));
        }

        public void LoadArticlePictures(Article article)
        {
            // Must be stored before the first LoadPicture call, since LoadPicture resolves the
            // database through this article.
            _article = article;

            // Slot 1 holds the same image as the main area after loading, so clicking it brings
            // the main picture back after another thumbnail was chosen.
            ArticlePicture = LoadPicture(article.Picture);
            _picture1Id = _selectedPictureId = article.Picture;
            Picture1 = ArticlePicture;

            // The slots and ids of the previous article are cleared first, so only this article's
            // extra pictures are shown below.
            _picture2Id = _picture3Id = _picture4Id = 0;
            Picture2 = Picture3 = Picture4 = null;
            Picture2Visibility = Picture3Visibility = Picture4Visibility = Visibility.Collapsed;

            var additionalPictureIds = new List<int>();

            // An entry counts only if the key exists and its value is not "0". A value
            // Convert.ToInt32 can't parse throws here, outside the try in LoadPicture.
            if (article.AdditionalInfos.ContainsKey("AdditionalPicture1") &&
                !article.AdditionalInfos["AdditionalPicture1"].Equals("0"))
            {
                _picture2Id = Convert.ToInt32(article.AdditionalInfos["AdditionalPicture1"]);
                additionalPictureIds.Add(_picture2Id);
            }

            if (article.AdditionalInfos.ContainsKey("AdditionalPicture2") &&
                !article.AdditionalInfos["AdditionalPicture2"].Equals("0"))
            {
                _picture3Id = Convert.ToInt32(article.AdditionalInfos["AdditionalPicture2"]);
                additionalPictureIds.Add(_picture3Id);
            }

            if (article.AdditionalInfos.ContainsKey("AdditionalPicture3") &&
                !article.AdditionalInfos["AdditionalPicture3"].Equals("0"))
            {
                _picture4Id = Convert.ToInt32(article.AdditionalInfos["AdditionalPicture3"]);
                additionalPictureIds.Add(_picture4Id);
            }

            ThumbnailVisibility = additionalPictureIds.Any() ? Visibility.Visible : Visibility.Collapsed;
            
            // Found pictures are packed into slots 2 to 4 in the order found, skipping gaps. For
            // example, with only AdditionalPicture2 set to 57 the list is [57], so that picture
            // appears in slot 2 while slots 3 and 4 stay collapsed.
            if (additionalPictureIds.Count > 0)
            {
                Picture2 = LoadPicture(additionalPictureIds[0]);
                Picture2Visibility = Visibility.Visible;
            }

            if (additionalPictureIds.Count > 1)
            {
                Picture3 = LoadPicture(additionalPictureIds[1]);
                Picture3Visibility = Visibility.Visible;
            }

            // With two or fewer extra pictures the fourth slot keeps the empty, collapsed state
            // set above.
            if (additionalPictureIds.Count <= 2)
            {
                return;
            }

            Picture4 = LoadPicture(additionalPictureIds[2]);
            Picture4Visibility = Visibility.Visible;
        }

        #endregion

        #region picture loading

        /// <summary>
        /// Returns null without touching the database for ids of zero or below. It also returns
        /// null when no file is found, when the bytes don't convert, or when any exception occurs;
        /// exceptions are logged with their message only.
        /// </summary>
        private ImageSource LoadPicture(int pictureId)
        {
            if (pictureId > 0)
            {
                try
                {
                    var file = _databaseAccess.GetDba(_article.Database.Label).GetFile(pictureId, true, false);
                    if (file != null)
                    {
                        var imageSource = (ImageSource)_converter.ConvertFrom(file.BinaryContent);
                        if (imageSource != null)
                        {
                            return imageSource;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _logger.Error("Can't load picture: " + exception.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// A null image is ignored so an empty slot never blanks the main area.
        /// </summary>
        private void ShowPicture(ImageSource picture, int id)
        {
            if (picture != null)
            {
                ArticlePicture = picture;
                _selectedPictureId = id;
            }
        }    

        #endregion
    }
}
