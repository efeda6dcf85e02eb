/*
 * Exports catalogue articles to files: photometry files in formats chosen in a dialog, IES TM-33
 * XML, ULD files and PDF datasheets. Each export takes a list of articles, and single-article
 * overloads wrap one article in a list. The target comes from a dialog. Every article's luminaire
 * structure is loaded from the DBA of its own database through DatabaseAccess and handed to the
 * matching writer. The three folder-based exports remember the chosen folder in the user settings,
 * and errors are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using Dial.PhotometryExport.Export;
using Dial.PhotometryExport.Import.Structure;
using Dial.PhotometryExport.Gui;
using Dial.FilepathGenerator.GenerationPattern;
using Structure;
using Dial.FilepathGenerator.GenerationPattern.Enums;
using Dial.FilepathGenerator.GenerationPattern.RestrictionChecker;
using Ookii.Dialogs.Wpf;
using System.IO;
using Dial.PhotometrySuite.Charts.Module;
using Dial.PhotometrySuite.Charts.DataInterface;
using Dial.PhotometrySuite.Gfx.Factory;
using Dial.PhotometrySuite.Gfx.Interface;
using System.Windows;
using Dial.PhotometrySuite.Charts.Public;
using Dial.PhotometrySuite.Import.Public;
using Dial.PhotometrySuite.Core.Public;
using System.Windows.Media;
using Dial.IESTM33.Parsing;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Media;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugInComponents.Model;
using Dial.PhotometryExport.PhotometrySuiteWrapping;
using Dial.PhotometryExport.Model;
using Dial.Infrastructure.Logging;
using PdfDocument.Model;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.Properties;
using PdfDocument.StructureArticle;
using Dial.PlugInComponents.Translations;
using Dial.PlugIns.Standard.Offline.Resources;
using System.Diagnostics;
using System.Windows.Controls;
using Article = Dial.PlugInComponents.Model.Article;

namespace Dial.PlugIns.Standard.Offline.Export
{
    public class Exporter
    {
        private readonly DatabaseAccess _databaseAccess;
        private readonly LocalizedConfiguration _config;
        private readonly ILogger _logger;

        /// <summary>
        /// The database access must already be initialized before any export runs, because every
        /// export looks up DBAs through it.
        /// </summary>
        public Exporter(DatabaseAccess databaseAccess, LocalizedConfiguration config, LoggingController loggingController)
        {
            _databaseAccess = databaseAccess;
            _config = config;
            _logger = loggingController.Factory.CreateForType<Exporter>();
        }

        public void ExportPhotometry(Article article)
        {
            ExportPhotometry(new List<Article> { article });
        }

        public void ExportPhotometry(List<Article> articles)
        {
            try
            {
                // The dialog supplies file types, target path and rotation angle; cancelling skips
                // the export, and no folder is stored in the settings here.
                PhotometryExportDialog dialog = new PhotometryExportDialog(false);

                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    using (new WaitCursor())
                    {
                        var convertedArticles = new List<Structure.Article>();

                        foreach (var article in articles)
                        {
                            var dba = _databaseAccess.GetDba(article.Database.Label);
                            // Loaded without a language id, unlike the other exports.
                            var convertedArticle = dba.GetLuminaireUsingFileCache(article.NodeId);
                            convertedArticles.Add(convertedArticle);
                        }

                        // Importer turns the luminaire structures into photometry file models,
                        // which PhotometryExporter then writes.
                        Importer iesImporter = new Importer();
                        // File names are built from fixture id and product name, joined by an
                        // underscore.
                        FilenamePattern filenamePattern = new FilenamePattern();
                        filenamePattern.Separator = SeparatorOptions.Underline;
                        filenamePattern.PatternOptions.Add(new PatternFragment(DynamicPatternOptions.FixtureId));
                        filenamePattern.PatternOptions.Add(new PatternFragment(DynamicPatternOptions.ProductName));
                        var photometryFileModels = iesImporter.Parse(convertedArticles, dialog.GetExportFileTypes, filenamePattern, dialog.GetExportPath, dialog.GetRotationAngle, false, true);
                        var photometryExporter = new PhotometryExporter(new PhotometrySuiteWrapper());
                        photometryExporter.ExportFiles(photometryFileModels);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from loading, conversion or writing are all logged here; one failing
                // article ends the whole batch.
                _logger.Error("Can't export photometry. " + e.Message);
            }
        }

        public void ExportIesXml(Article article)
        {
            ExportIesXml(new List<Article> { article });
        }

        public void ExportIesXml(List<Article> articles)
        {
            using (new WaitCursor())
            {
                // Unlike ExportPhotometry, the wait cursor is already shown while the folder
                // dialog is open.
                VistaFolderBrowserDialog dialog =
                    new VistaFolderBrowserDialog { SelectedPath = Properties.Settings.Default.ExportPathIesXmls };

                if (dialog.ShowDialog() == false)
                {
                    return;
                }

                try
                {
                    // Token pattern passed unchanged to IESTM33Exporter for naming the files.
                    String photometricNamingPattern = "<Article_Name> <Article_Number> <Lamp_Name>";

                    foreach (Article article in articles)
                    {
                        // Each article gets an exporter bound to its own database's DBA.
                        DBA dba = _databaseAccess.GetDba(article.Database.Label);
                        IESTM33Exporter iestm33Exporter = new IESTM33Exporter(dba);
                        // The exporter receives the result of Clone() rather than the instance
                        // returned from the file cache.
                        Structure.Article convertedArticle = dba.GetLuminaireUsingFileCache(article.NodeId, _databaseAccess.LanguageId).Clone() as Structure.Article;
                        iestm33Exporter.ExportIESTM33s(convertedArticle, dialog.SelectedPath, photometricNamingPattern);
                    }

                    // The folder is stored only when every article was exported; on failure the
                    // previous setting remains.
                    Dial.PlugIns.Standard.Offline.Properties.Settings.Default.ExportPathIesXmls = dialog.SelectedPath;
                    Dial.PlugIns.Standard.Offline.Properties.Settings.Default.Save();
                }
                catch (Exception e)
                {
                    _logger.Error("Can't export IES XML. " + e.Message);
                }
                finally
                {
                    // Forces a full collection and waits for finalizers after every run, whether
                    // it succeeded or not.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
        }

        public void ExportUld(Article article)
        {
            ExportUld(new List<Article> { article });
        }

        public void ExportUld(List<Article> articles)
        {
            using (new WaitCursor())
            {
                VistaFolderBrowserDialog dialog =
                    new VistaFolderBrowserDialog { SelectedPath = Dial.PlugIns.Standard.Offline.Properties.Settings.Default.ExportPathUlds };

                if (dialog.ShowDialog() == false)
                {
                    return;
                }

                try
                {
                    foreach (Article article in articles)
                    {
                        // Loaded in the language DatabaseAccess captured at initialization.
                        Structure.Article convertedArticle = _databaseAccess.GetDba(article.Database.Label).GetLuminaireUsingFileCache(article.NodeId, _databaseAccess.LanguageId);
                        String uldFilename = DeletePermittedCharactersFromFilename(article.Name + "_" + article.Number + ".uld");
                        String exportPath = Path.Combine(dialog.SelectedPath, uldFilename);

                        // Ok, we write everything...
                        ULDEngine.CreateULDAndSaveToFile(convertedArticle, exportPath, false);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error("Can't export ULD file. " + e.Message);
                }

                // Stored after the try block, so the folder is remembered even when the export
                // failed, unlike in ExportIesXml.
                Dial.PlugIns.Standard.Offline.Properties.Settings.Default.ExportPathUlds = dialog.SelectedPath;
                Dial.PlugIns.Standard.Offline.Properties.Settings.Default.Save();
            }
        }

        public void ExportDatasheet(Article article)
        {
            ExportDatasheet(new List<Article> { article });
        }

        public void ExportDatasheet(List<Article> articles)
        {
            using (new WaitCursor())
            {
                VistaFolderBrowserDialog dialog =
                    new VistaFolderBrowserDialog { SelectedPath = Dial.PlugIns.Standard.Offline.Properties.Settings.Default.ExportPathDatasheets };

                if (dialog.ShowDialog() == false)
                {
                    return;
                }

                // Manufacturer details are built once from the configuration and shared by all
                // PDFs of the batch.
                PdfManufacturerInfo pdfManufacturerInfo = GetManufacturerInfo();

                try
                {
                    // Declared outside the loop so it still holds the last written path
                    // afterwards.
                    string filepath = "";

                    foreach (Article article in articles)
                    {
                        var dba = _databaseAccess.GetDba(article.Database.Label);
                        // A new PdfCreator per article, because each one is bound to the DBA of
                        // that article's database.
                        PdfCreator pdfCreator = new PdfCreator(dba, pdfManufacturerInfo, _logger);
                        Structure.Article convertedArticle = dba.GetLuminaireUsingFileCache(article.NodeId, _databaseAccess.LanguageId).Clone() as Structure.Article;
                        string pdfFilename = DeletePermittedCharactersFromFilename(article.Name + "_" + article.Number + ".pdf");
                        filepath = Path.Combine(dialog.SelectedPath, pdfFilename);

                        // Ok, we write everything...
                        bool useGroup1 = !string.IsNullOrWhiteSpace(_config.Group1DisplayName);
                        // Each group flag is true only when the configuration gives that group a
                        // non-blank display name.
                        bool useGroup2 = !string.IsNullOrWhiteSpace(_config.Group2DisplayName);

                        pdfCreator.CreatePdf(convertedArticle, _databaseAccess.LanguageId, filepath, useGroup1, useGroup2);
                    }

                    // With exactly one article the written PDF is opened; batches open nothing.
                    if (articles.Count == 1)
                    {
                        Process.Start(new ProcessStartInfo(filepath));
                    }
                }
                catch (Exception e)
                {
                    // Only this export also tells the user through a message box.
                    MessageBox.Show(Translations.CantExportDatasheet);
                    _logger.Error("Can't export data sheet. " + e.Message);
                }

                Dial.PlugIns.Standard.Offline.Properties.Settings.Default.ExportPathDatasheets = dialog.SelectedPath;
                Dial.PlugIns.Standard.Offline.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Every value comes from the localized configuration except the logo, which is taken from
        /// the PDFLogo resource.
        /// </summary>
        private PdfManufacturerInfo GetManufacturerInfo()
        {
            PdfManufacturerInfo pdfManufacturerInfo = new PdfManufacturerInfo();
            pdfManufacturerInfo.ManufacturerName = _config.ManufacturerNamePdf;
            pdfManufacturerInfo.ManufacturerAddress = _config.ManufacturerAddress;
            pdfManufacturerInfo.ManufacturerMail = _config.ManufacturerMail;
            pdfManufacturerInfo.ManufacturerPhone = _config.ManufacturerPhone;
            pdfManufacturerInfo.ManufacturerUrl = _config.WebsiteLink;
            pdfManufacturerInfo.PdfLogo = GetPdfLogoAsBase64();

            return pdfManufacturerInfo;
        }

        private string GetPdfLogoAsBase64()
        {
            // ImageConverter turns the resource image into its encoded bytes; InsertLineBreaks
            // wraps the Base64 text every 76 characters.
            System.Drawing.ImageConverter converter = new ImageConverter();
            byte[] bytearr = (byte[])converter.ConvertTo(Resource.PDFLogo, typeof(byte[]));
            return Convert.ToBase64String(bytearr, Base64FormattingOptions.InsertLineBreaks);
        }

        /// <summary>
        /// Removes the characters Windows forbids in file names, plus spaces; all other characters
        /// stay. Example: "Spot 3_A:1.pdf" becomes "Spot3_A1.pdf".
        /// </summary>
        private string DeletePermittedCharactersFromFilename(string filename)
        {
            filename = filename.Replace("<", "");
            filename = filename.Replace(">", "");
            filename = filename.Replace(":", "");
            filename = filename.Replace("\"", "");
            filename = filename.Replace("/", "");
            filename = filename.Replace("\\", "");
            filename = filename.Replace("|", "");
            filename = filename.Replace("?", "");
            filename = filename.Replace("*", "");
            filename = filename.Replace(" ", "");

            return filename;
        }
    }
}
