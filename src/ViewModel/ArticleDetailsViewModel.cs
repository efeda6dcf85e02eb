using System;
using System.Collections.Generic;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Export;
using System.Windows;
using System.Windows.Input;
using Dial.Css.Api.Client.PlugIns.Enums;
using Dial.PlugIns.Backend.ArticleDetails;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.ViewModel;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    /// <summary>
    /// View model for one article's detail page. It runs the send and export actions, records a
    /// usage statistic for each, and passes image, LDC and close requests on to its owner through
    /// events.
    /// </summary>
    internal class ArticleDetailsViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the back command.
        /// </summary>
        /// <value>
        /// The back command.
        /// </value>
        public ICommand BackCommand { get; set; }

        /// <summary>
        /// Gets or sets the send to dialux command.
        /// </summary>
        /// <value>
        /// The send to dialux command.
        /// </value>
        public ICommand SendToDialuxCommand { get; set; }

        /// <summary>
        /// Gets or sets the export photometry command.
        /// </summary>
        /// <value>
        /// The export photometry command.
        /// </value>
        public ICommand ExportPhotometryCommand { get; set; }

        /// <summary>
        /// Gets or sets the export ies XML command.
        /// </summary>
        /// <value>
        /// The export ies XML command.
        /// </value>
        public ICommand ExportIesXmlCommand { get; set; }

        /// <summary>
        /// Gets or sets the export uld command.
        /// </summary>
        /// <value>
        /// The export uld command.
        /// </value>
        public ICommand ExportUldCommand { get; set; }

        /// <summary>
        /// Gets or sets the export data sheet command.
        /// </summary>
        /// <value>
        /// The export data sheet command.
        /// </value>
        public ICommand ExportDataSheetCommand { get; set; }

        /// <summary>
        /// Gets or sets the view LDC command.
        /// </summary>
        /// <value>
        /// The view LDC command.
        /// </value>
        public ICommand ViewLdcCommand { get; set; }

        /// <summary>
        /// Gets or sets the export ies XML visibility.
        /// </summary>
        /// <value>
        /// The export ies XML visibility.
        /// </value>
        public Visibility ExportIesXmlVisibility { get; set; }

        /// <summary>
        /// Gets or sets the article.
        /// </summary>
        /// <value>
        /// The article.
        /// </value>
        public Article Article { get; set; }

        /// <summary>
        /// Gets or sets the article details.
        /// </summary>
        /// <value>
        /// The article details.
        /// </value>
        public Dictionary<string, string> ArticleDetails { get; set; }

        /// <summary>
        /// Gets or sets the image gallery.
        /// </summary>
        /// <value>
        /// The image gallery.
        /// </value>
        public ImageGalleryViewModel ImageGallery { get; set; }

        #endregion

        #region Controller and Access

        /// <summary>
        /// The database access
        /// </summary>
        private readonly DatabaseAccess _databaseAccess;
        /// <summary>
        /// The statistics controller
        /// </summary>
        private readonly StatisticsController _statisticsController;
        /// <summary>
        /// The exporter
        /// </summary>
        private readonly Exporter _exporter;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleDetailsViewModel"/> class.
        /// </summary>
        /// <param name="databaseAccess">The database access.</param>
        /// <param name="article">The article.</param>
        /// <param name="config">The configuration.</param>
        /// <param name="loggingController">The logging controller.</param>
        /// <param name="statisticsController">The statistics controller.</param>
        public ArticleDetailsViewModel(DatabaseAccess databaseAccess, Article article, LocalizedConfiguration config,
            LoggingController loggingController, StatisticsController statisticsController)
        {
            _databaseAccess = databaseAccess;
            _statisticsController = statisticsController;
            // Each details view model builds its own exporter from the same database access,
            // configuration and logging controller.
            _exporter = new Exporter(databaseAccess, config, loggingController);

            this.Article = article;

            InitializeCommands();

            // Computed once from the configuration. This plain property sends no change
            // notification, so it must be set before the view binds.
            ExportIesXmlVisibility = config.IsUsingUniXmlExport ? Visibility.Visible : Visibility.Collapsed;

            var detailsGenerator = new ArticleDetailsGenerator();

            // Needs Article to be set already, because the details are generated from it.
            this.ArticleDetails = detailsGenerator.GetArticleDetails(this.Article, config);

            this.ImageGallery = new ImageGalleryViewModel(databaseAccess, loggingController);
            // The gallery's image requests are forwarded through this view model's ShowImage, so
            // owners subscribe here rather than to the gallery.
            this.ImageGallery.LoadArticlePictures(this.Article);
            this.ImageGallery.ShowImage += InvokeShowImage;
        }

        #endregion

        #region Initialize commands

        /// <summary>
        /// Initializes the commands.
        /// </summary>
        private void InitializeCommands()
        {
            // Back only raises Close; the owner decides which page to return to.
            BackCommand = new RelayCommand(x => { InvokeClose(); });
            SendToDialuxCommand = new RelayCommand(param => SendToDialux());
            ExportPhotometryCommand = new RelayCommand(param => ExportPhotometry());
            ExportIesXmlCommand = new RelayCommand(param => ExportIesXml());
            ExportUldCommand = new RelayCommand(param => ExportUld());
            ExportDataSheetCommand = new RelayCommand(param => ExportDatasheet());
            // Unlike the other commands, ViewLdc uses the command parameter rather than the
            // Article property.
            ViewLdcCommand = new RelayCommand(ViewLdc);
        }

        #endregion

        #region Export methods

        /// <summary>
        /// Sends to dialux.
        /// </summary>
        private void SendToDialux()
        {
            // The statistic is sent only after the call returns. An exception from it skips the
            // entry.
            _databaseAccess.SendToDialux(Article);
            _statisticsController.SendStatisticEntry(PlugInAction.SendToDialux, Article);
        }

        /// <summary>
        /// Exports the photometry.
        /// </summary>
        private void ExportPhotometry()
        {
            _exporter.ExportPhotometry(Article);
            _statisticsController.SendStatisticEntry(PlugInAction.ExportPhotometry, Article);
        }

        /// <summary>
        /// Exports the ies XML.
        /// </summary>
        private void ExportIesXml()
        {
            // This export is recorded as ExportUnifiedXml, the same format that
            // IsUsingUniXmlExport switches on.
            _exporter.ExportIesXml(Article);
            _statisticsController.SendStatisticEntry(PlugInAction.ExportUnifiedXml, Article);
        }

        /// <summary>
        /// Exports the uld.
        /// </summary>
        private void ExportUld()
        {
            _exporter.ExportUld(Article);
            _statisticsController.SendStatisticEntry(PlugInAction.ExportUld, Article);
        }

        /// <summary>
        /// Exports the datasheet.
        /// </summary>
        private void ExportDatasheet()
        {
            _exporter.ExportDatasheet(Article);
            _statisticsController.SendStatisticEntry(PlugInAction.ExportDatasheet, Article);
        }

        /// <summary>
        /// Views the LDC.
        /// </summary>
        /// <param name="value">The value.</param>
        private void ViewLdc(object value)
        {
            // Any parameter that is not an Article, including null, does nothing.
            if (value is Article article)
            {
                InvokeShowLdc(article);
            }
        }

        #endregion

        #region Invoke events

        /// <summary>
        /// Occurs when [show image].
        /// </summary>
        public event Action<Article> ShowImage;

        /// <summary>
        /// Invokes the show image.
        /// </summary>
        /// <param name="article">The article.</param>
        private void InvokeShowImage(Article article)
        {
            // With no subscriber the request is silently dropped.
            ShowImage?.Invoke(article);
        }

        /// <summary>
        /// Occurs when [show LDC].
        /// </summary>
        public event Action<Article> ShowLdc;

        /// <summary>
        /// Invokes the show LDC.
        /// </summary>
        /// <param name="article">The article.</param>
        private void InvokeShowLdc(Article article)
        {
            ShowLdc?.Invoke(article);
        }

        /// <summary>
        /// Occurs when [close].
        /// </summary>
        public event Action Close;

        /// <summary>
        /// Invokes the close.
        /// </summary>
        private void InvokeClose()
        {
            // Nothing happens if no owner has subscribed to Close.
            Close?.Invoke();
        }

        #endregion
    }
}
