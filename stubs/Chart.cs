// Stand-in for System.Web.UI.DataVisualization.Charting (System.Web.DataVisualization.dll), which Mono lacks:
// only what HomeController.MyChart uses. SaveImage draws the first series as columns with System.Drawing.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Web.UI.DataVisualization.Charting
{
    public enum RenderType { ImageTag }
    public enum AntiAliasingStyles { All }
    public enum TextAntiAliasingQuality { High }
    public enum SeriesChartType { Column }
    public enum ChartImageFormat { Png }

    public class NamedList<T> : List<T> where T : new()
    {
        public void Add(string name)
        {
            Add(new T());
        }
    }

    public class Axis
    {
        public string Title;
        public double Interval;
        public Font TitleFont;
    }

    public class ChartArea
    {
        public Axis AxisX = new Axis(), AxisY = new Axis();
        public Color BackColor;
    }

    public class DataPointCollection : List<KeyValuePair<string, double>>
    {
        public void AddXY(object x, object y)
        {
            Add(new KeyValuePair<string, double>(Convert.ToString(x), Convert.ToDouble(y)));
        }
    }

    public class Series
    {
        public SeriesChartType ChartType;
        public DataPointCollection Points = new DataPointCollection();
    }

    public class Chart
    {
        public int Width;
        public RenderType RenderType;
        public AntiAliasingStyles AntiAliasing;
        public TextAntiAliasingQuality TextAntiAliasingQuality;
        public NamedList<ChartArea> ChartAreas = new NamedList<ChartArea>();
        public NamedList<Series> Series = new NamedList<Series>();

        public void SaveImage(Stream stream, ChartImageFormat format)
        {
            ChartArea area = ChartAreas[0];
            DataPointCollection points = Series[0].Points;
            const int Height = 300, top = 30, plotHeight = 220;
            double max = Math.Max(1, points.Select(p => p.Value).DefaultIfEmpty().Max());
            float step = (float)Width / Math.Max(1, points.Count);
            using (var bitmap = new Bitmap(Width, Height))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 8))
            using (var centred = new StringFormat { Alignment = StringAlignment.Center })
            {
                g.Clear(area.BackColor);
                for (int i = 0; i < points.Count; i++)
                {
                    float height = (float)(points[i].Value / max * plotHeight);
                    g.FillRectangle(Brushes.SteelBlue, (i + 0.25f) * step, top + plotHeight - height, step / 2, height);
                    g.DrawString(points[i].Key, font, Brushes.Black, (i + 0.5f) * step, top + plotHeight + 4, centred);
                }
                g.DrawString(area.AxisX.Title, area.AxisX.TitleFont, Brushes.Black, Width / 2, Height - 24, centred);
                g.DrawString(area.AxisY.Title, area.AxisY.TitleFont, Brushes.Black, 0, 4);
                // The format argument is ignored and PNG is always written; height is fixed at 300
                // and AxisY.Interval unused, unlike the real Chart.
                bitmap.Save(stream, ImageFormat.Png);
            }
        }
    }
}
