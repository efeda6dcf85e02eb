// Plain stand-in for the photometry engine and chart renderer (Dial.PhotometrySuite). The engine is
// not rebuilt: the parser keeps the light distribution file's raw bytes and lines, and the polar
// chart is a white picture of the requested size with a circle, drawn with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Dial.PhotometrySuite.Charts.DataInterface;
using Dial.PhotometrySuite.Charts.Public;
using Dial.PhotometrySuite.Core.Public;
using Dial.PhotometrySuite.Gfx.Interface;
using Dial.PhotometrySuite.Import.Public;

namespace Dial.PhotometrySuite.Core.Public
{
    /// <summary>Which light output ratios the parser accepts.</summary>
    public enum LorReturnMode
    {
        OnlyValidLor,
        AllLor
    }

    /// <summary>Size of a chart in pixels.</summary>
    public class CanvasSize
    {
        public CanvasSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
    }

    /// <summary>A parsed light distribution file: the raw bytes and their text lines.</summary>
    public class PhotometryData
    {
        public PhotometryData(byte[] content)
        {
            Content = content;
            Lines = Encoding.Default.GetString(content).Replace("\r\n", "\n").Split('\n');
        }

        public byte[] Content { get; }
        public string[] Lines { get; }
    }
}

namespace Dial.PhotometrySuite.Import.Public
{
    /// <summary>Reads a light distribution file (EULUMDAT, IES) from a stream.</summary>
    public class PhotometryParser
    {
        public PhotometryParser(LorReturnMode lorReturnMode)
        {
            LorReturnMode = lorReturnMode;
        }

        public LorReturnMode LorReturnMode { get; }

        /// <summary>Reads the stream to its end; closes it when <paramref name="closeStream"/> is set.</summary>
        public PhotometryData Parse(Stream stream, bool closeStream)
        {
            try
            {
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    return new PhotometryData(buffer.ToArray());
                }
            }
            finally
            {
                if (closeStream)
                    stream.Dispose();
            }
        }
    }
}

namespace Dial.PhotometrySuite.Import
{
    public static class Module
    {
        public static PhotometryParser CreatePhotometryParser(LorReturnMode lorReturnMode)
        {
            return new PhotometryParser(lorReturnMode);
        }
    }
}

namespace Dial.PhotometrySuite.Gfx.Interface
{
    public enum GfxFormat
    {
        Jpeg,
        Png,
        Bmp
    }

    /// <summary>A rendered chart.</summary>
    public class GfxImage
    {
        public GfxImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}

namespace Dial.PhotometrySuite.Gfx.Factory
{
    /// <summary>Encodes rendered charts in one picture format.</summary>
    public class GfxFactory
    {
        private readonly GfxFormat _format;

        public GfxFactory(GfxFormat format)
        {
            _format = format;
        }

        public byte[] SaveToByteArray(GfxImage image)
        {
            using (var stream = new MemoryStream())
            {
                image.Bitmap.Save(stream, _format == GfxFormat.Png ? ImageFormat.Png : _format == GfxFormat.Bmp ? ImageFormat.Bmp : ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}

namespace Dial.PhotometrySuite.Charts.DataInterface
{
    public interface IPolarLdcSettings
    {
        bool ShowPlanesLegend { get; set; }
        bool ShowEfficacy { get; set; }
        bool ShowEfficiency { get; set; }
        bool ShowAngles { get; set; }
        bool ShowIntensities { get; set; }
        bool ShowLegend { get; set; }
        bool DrawFrame { get; set; }
        CanvasSize Dimensions { get; set; }
    }
}

namespace Dial.PhotometrySuite.Charts.Public
{
    public interface IChart
    {
        GfxImage Create(GfxFormat format);
    }
}

namespace Dial.PhotometrySuite.Charts.Module
{
    public static class ChartSettings
    {
        public static IPolarLdcSettings CreateForPolarLdc()
        {
            return new PolarLdcSettings();
        }

        private class PolarLdcSettings : IPolarLdcSettings
        {
            public bool ShowPlanesLegend { get; set; }
            public bool ShowEfficacy { get; set; }
            public bool ShowEfficiency { get; set; }
            public bool ShowAngles { get; set; }
            public bool ShowIntensities { get; set; }
            public bool ShowLegend { get; set; }
            public bool DrawFrame { get; set; }
            public CanvasSize Dimensions { get; set; } = new CanvasSize(218, 218);
        }
    }

    public static class Charts
    {
        public static IChart CreatePolarLdcChart(PhotometryData photometry, IPolarLdcSettings settings)
        {
            // The stand-in draws no curve, so the photometry is not read.
            return new PolarLdcChart(settings);
        }

        /// <summary>Stand-in chart: white canvas, a circle, and a frame when DrawFrame is set.</summary>
        private class PolarLdcChart : IChart
        {
            private readonly IPolarLdcSettings _settings;

            public PolarLdcChart(IPolarLdcSettings settings)
            {
                _settings = settings;
            }

            public GfxImage Create(GfxFormat format)
            {
                int width = _settings.Dimensions.Width, height = _settings.Dimensions.Height;
                var bitmap = new Bitmap(width, height);

                using (var graphics = Graphics.FromImage(bitmap))
                using (var pen = new Pen(Color.SteelBlue, 2))
                {
                    graphics.Clear(Color.White);
                    int diameter = Math.Min(width, height) * 3 / 4;
                    graphics.DrawEllipse(pen, (width - diameter) / 2, (height - diameter) / 2, diameter, diameter);

                    if (_settings.DrawFrame)
                        graphics.DrawRectangle(Pens.Gray, 0, 0, width - 1, height - 1);
                }

                return new GfxImage(bitmap);
            }
        }
    }
}
