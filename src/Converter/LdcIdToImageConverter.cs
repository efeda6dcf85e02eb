/*
 * Converts an Article into an image of its polar light intensity distribution chart. The
 * photometry file the article references is read from its database, parsed, drawn as a square JPEG
 * chart and turned into an ImageSource. Null is returned whenever there is nothing to draw or any
 * step fails.
 */
using System;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using Dial.PhotometrySuite.Charts.DataInterface;
using Dial.PhotometrySuite.Charts.Module;
using Dial.PhotometrySuite.Gfx.Factory;
using Dial.PhotometrySuite.Gfx.Interface;
using Dial.PhotometrySuite.Core.Public;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.Converter
{
    /// <summary>
    /// Returns a visualization as an image of the light intensity distribution of a given article.
    /// </summary>
    public class LdcIdToImageConverter : IValueConverter
    {
        private readonly ImageSourceConverter _converter = new ImageSourceConverter();
        private readonly DatabaseAccess _databaseAccess = DatabaseAccess.GetInstance();
        private readonly GfxFactory _gfxFactory = new GfxFactory(GfxFormat.Jpeg);

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is Article article))
                return null;

            // Ldc is used as the file node id of the photometry; 0 is treated as "none" and yields
            // null.
            int nodeId = article.Ldc;

            if (nodeId == 0)
                return null;

            int resolution = 218;

            // The binding parameter overrides the edge length of the square canvas;
            // Convert.ToInt32 accepts numbers and numeric strings, so "600" gives a 600 x 600
            // chart.
            if (parameter != null)
                resolution = System.Convert.ToInt32(parameter);

            // Legends, angle and intensity labels, efficacy, efficiency and frame are drawn only
            // from 500 upward, so the default of 218 gives a bare curve.
            bool showDetails = resolution >= 500;

            try
            {
                byte[] buffer;

                using (MemoryStream ms = new MemoryStream(_databaseAccess.GetDba(article.Database.Label).GetFile(nodeId, true, false).BinaryContent))
                {
                    var parser = Dial.PhotometrySuite.Import.Module.CreatePhotometryParser(LorReturnMode.OnlyValidLor);
                    var settings = GetSettings(resolution, showDetails);
                    var chart = Dial.PhotometrySuite.Charts.Module.Charts.CreatePolarLdcChart(parser.Parse(ms, false), settings);
                    buffer = _gfxFactory.SaveToByteArray(chart.Create(GfxFormat.Jpeg));
                }

                return (ImageSource)_converter.ConvertFrom(buffer);
            }
            catch (Exception)
            {
                // Any failure during lookup, parsing or drawing returns null, so the bound element
                // shows no image instead of the binding throwing.
                return null;
            }
        }

        private IPolarLdcSettings GetSettings(int resolution, bool showDetails)
        {
            IPolarLdcSettings settings = ChartSettings.CreateForPolarLdc();
            settings.ShowPlanesLegend = showDetails;
            settings.ShowEfficacy = showDetails;
            settings.ShowEfficiency = showDetails;
            settings.ShowAngles = showDetails;
            settings.ShowIntensities = showDetails;
            settings.ShowLegend = showDetails;
            settings.DrawFrame = showDetails;
            settings.Dimensions = new CanvasSize(resolution, resolution);
            return settings;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
