// Stand-in for the data sheet library (PdfDocument): writes a one-page PDF data sheet of a luminaire
// with PDFsharp 6.2.4. For net48 PDFsharp brings its Core build, which finds fonts only through a
// font resolver; on Windows the Windows fonts are switched on (UseWindowsFontsUnderWindows), on
// Linux/Mono no fonts are found and CreatePdf throws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Dial.Infrastructure.Logging;
using PdfDocument.Model;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using Structure;

namespace PdfDocument.Model
{
    /// <summary>The manufacturer block of a data sheet.</summary>
    public class PdfManufacturerInfo
    {
        public string ManufacturerName { get; set; }
        public string ManufacturerAddress { get; set; }
        public string ManufacturerMail { get; set; }
        public string ManufacturerPhone { get; set; }
        public string ManufacturerUrl { get; set; }

        /// <summary>The logo as base64 of a PNG, JPEG or BMP picture; line breaks are allowed.</summary>
        public string PdfLogo { get; set; }
    }
}

namespace PdfDocument.StructureArticle
{
    public class PdfCreator
    {
        private const double Margin = 40;
        private const string FontFamily = "Arial";

        private readonly DBA _dba;
        private readonly PdfManufacturerInfo _info;
        private readonly ILogger _logger;

        static PdfCreator()
        {
            GlobalFontSettings.UseWindowsFontsUnderWindows = true;
        }

        public PdfCreator(DBA dba, PdfManufacturerInfo info, ILogger logger)
        {
            _dba = dba;
            _info = info;
            _logger = logger;
        }

        /// <summary>
        /// Writes the data sheet to <paramref name="path"/>: logo, manufacturer, article name, number
        /// and description, picture, the group lines asked for, the properties and one line a lamp.
        /// Numbers and headings follow the language (LCID); German headings for German, else English.
        /// </summary>
        public void CreatePdf(Article article, int languageId, string path, bool useGroup1, bool useGroup2)
        {
            var culture = languageId > 0 ? new CultureInfo(languageId) : CultureInfo.InvariantCulture;
            bool german = culture.TwoLetterISOLanguageName == "de";

            var regular = new XFont(FontFamily, 9);
            var bold = new XFont(FontFamily, 9, XFontStyleEx.Bold);
            var heading = new XFont(FontFamily, 11, XFontStyleEx.Bold);
            var title = new XFont(FontFamily, 16, XFontStyleEx.Bold);

            var document = new PdfSharp.Pdf.PdfDocument();
            document.Info.Title = article.Name + " " + article.Number;
            var page = document.AddPage();
            double width = page.Width.Point, right = width - Margin;

            using (var gfx = XGraphics.FromPdfPage(page))
            {
                // Header: logo left, manufacturer block right.
                double y = Margin, headerBottom = Margin;
                var logo = LoadImage(string.IsNullOrWhiteSpace(_info.PdfLogo) ? null : Convert.FromBase64String(_info.PdfLogo), "logo");
                if (logo != null)
                {
                    double h = 50, w = h * logo.PointWidth / logo.PointHeight;
                    gfx.DrawImage(logo, Margin, y, w, h);
                    headerBottom = y + h;
                }

                var manufacturerLines = new[] { _info.ManufacturerName }
                    .Concat((_info.ManufacturerAddress ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
                    .Concat(new[] { _info.ManufacturerPhone, _info.ManufacturerMail, _info.ManufacturerUrl })
                    .Where(l => !string.IsNullOrWhiteSpace(l)).ToList();
                for (int i = 0; i < manufacturerLines.Count; i++)
                {
                    gfx.DrawString(manufacturerLines[i], i == 0 ? bold : regular, XBrushes.Black, new XRect(Margin, y, right - Margin, 12), XStringFormats.TopRight);
                    y += 12;
                }

                y = Math.Max(y, headerBottom) + 10;
                gfx.DrawLine(XPens.Gray, Margin, y, right, y);
                y += 15;

                // Article: name, number, description left of the picture.
                gfx.DrawString(article.Name ?? "", title, XBrushes.Black, new XRect(Margin, y, right - Margin, 20), XStringFormats.TopLeft);
                y += 22;
                gfx.DrawString(article.Number ?? "", heading, XBrushes.DimGray, new XRect(Margin, y, right - Margin, 14), XStringFormats.TopLeft);
                y += 20;

                var picture = article.PictureId > 0 ? LoadImage(_dba.GetFile(article.PictureId, true, false)?.BinaryContent, "picture " + article.PictureId) : null;
                double textRight = picture != null ? right - 180 : right, blockTop = y, blockBottom = y;
                if (picture != null)
                {
                    double scale = Math.Min(170 / picture.PointWidth, 170 / picture.PointHeight);
                    gfx.DrawImage(picture, right - 170, y, picture.PointWidth * scale, picture.PointHeight * scale);
                    blockBottom = y + picture.PointHeight * scale;
                }

                if (!string.IsNullOrWhiteSpace(article.Description))
                {
                    // Roughly 2.2 characters a point of line width at 9 pt, 11 pt a line.
                    double lines = Math.Ceiling(article.Description.Length / ((textRight - Margin) / 4.4)) + article.Description.Count(c => c == '\n');
                    double height = Math.Min(lines * 11 + 4, page.Height.Point - Margin - y);
                    new XTextFormatter(gfx).DrawString(article.Description, regular, XBrushes.Black, new XRect(Margin, y, textRight - Margin, height), XStringFormats.TopLeft);
                    y += height;
                }

                var groups = new List<string>();
                if (useGroup1 && !string.IsNullOrWhiteSpace(article.Group1))
                    groups.Add(article.Group1);
                if (useGroup2 && !string.IsNullOrWhiteSpace(article.Group2))
                    groups.Add(article.Group2);
                foreach (var group in groups)
                {
                    y += 4;
                    gfx.DrawString(group, bold, XBrushes.Black, new XRect(Margin, y, textRight - Margin, 12), XStringFormats.TopLeft);
                    y += 12;
                }

                y = Math.Max(y, blockBottom) + 15;

                // Properties table: label and value, every other row shaded.
                gfx.DrawString(german ? "Technische Daten" : "Technical data", heading, XBrushes.Black, new XRect(Margin, y, right - Margin, 14), XStringFormats.TopLeft);
                y += 18;
                double labelWidth = (right - Margin) * 0.4;
                for (int i = 0; i < article.Properties.Count; i++)
                {
                    if (i % 2 == 0)
                        gfx.DrawRectangle(XBrushes.WhiteSmoke, Margin, y, right - Margin, 13);
                    gfx.DrawString(article.Properties[i].Key ?? "", bold, XBrushes.Black, new XRect(Margin + 3, y, labelWidth - 3, 13), XStringFormats.CenterLeft);
                    gfx.DrawString(article.Properties[i].Value ?? "", regular, XBrushes.Black, new XRect(Margin + labelWidth, y, right - Margin - labelWidth, 13), XStringFormats.CenterLeft);
                    y += 13;
                }

                // One line a lamp.
                y += 15;
                gfx.DrawString(german ? "Leuchtmittel" : "Lamps", heading, XBrushes.Black, new XRect(Margin, y, right - Margin, 14), XStringFormats.TopLeft);
                y += 18;
                foreach (var p in article.Photometries)
                {
                    string line = string.Format(culture, "{0} × {1}: {2:#,0} lm, {3:0.#} W", p.Quantity, p.LampName, p.Flux, p.Power);
                    if (!string.IsNullOrWhiteSpace(p.ColorTemperature))
                        line += ", " + p.ColorTemperature;
                    if (p.Cri > 0)
                        line += ", CRI " + p.Cri;
                    if (!string.IsNullOrEmpty(p.LdcFile?.FileName))
                        line += " (" + p.LdcFile.FileName + ")";
                    gfx.DrawString(line, regular, XBrushes.Black, new XRect(Margin, y, right - Margin, 12), XStringFormats.TopLeft);
                    y += 13;
                }
            }

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            document.Save(path);
        }

        /// <summary>The picture, or null when there is none or PDFsharp cannot read it (logged).</summary>
        private XImage LoadImage(byte[] content, string what)
        {
            if (content == null || content.Length == 0)
                return null;

            try
            {
                return XImage.FromStream(new MemoryStream(content));
            }
            catch (Exception e)
            {
                _logger.Warning("Data sheet without " + what + ": " + e.Message);
                return null;
            }
        }
    }
}
