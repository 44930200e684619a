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
        public T Add(string name)
        {
            var item = new T();
            Add(item);
            return item;
        }
    }

    public class Axis
    {
        public string Title { get; set; }
        public double Interval { get; set; }
        public Font TitleFont { get; set; }
    }

    public class ChartArea
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Color BackColor { get; set; } = Color.White;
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
        public SeriesChartType ChartType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class Chart
    {
        public int Width { get; set; } = 300;
        public RenderType RenderType { get; set; }
        public AntiAliasingStyles AntiAliasing { get; set; }
        public TextAntiAliasingQuality TextAntiAliasingQuality { get; set; }
        public NamedList<ChartArea> ChartAreas { get; } = new NamedList<ChartArea>();
        public NamedList<Series> Series { get; } = new NamedList<Series>();

        public void SaveImage(Stream stream, ChartImageFormat format)
        {
            ChartArea area = ChartAreas[0];
            var points = Series[0].Points;
            const int Height = 300, left = 20, top = 30, plotHeight = Height - top - 50;
            int plotWidth = Width - 2 * left;
            double max = Math.Max(1, points.Select(p => p.Value).DefaultIfEmpty().Max());
            float step = (float)plotWidth / Math.Max(1, points.Count);
            using (var bitmap = new Bitmap(Width, Height))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 8))
            using (var centred = new StringFormat { Alignment = StringAlignment.Center })
            {
                g.Clear(area.BackColor);
                g.DrawLine(Pens.Black, left, top + plotHeight, left + plotWidth, top + plotHeight);
                for (int i = 0; i < points.Count; i++)
                {
                    float height = (float)(points[i].Value / max * plotHeight), x = left + i * step;
                    g.FillRectangle(Brushes.SteelBlue, x + step / 4, top + plotHeight - height, step / 2, height);
                    g.DrawString(points[i].Key, font, Brushes.Black, x + step / 2, top + plotHeight + 4, centred);
                }
                g.DrawString(area.AxisX.Title, area.AxisX.TitleFont ?? font, Brushes.Black, Width / 2, Height - 24, centred);
                g.DrawString(area.AxisY.Title, area.AxisY.TitleFont ?? font, Brushes.Black, left, 4);
                bitmap.Save(stream, ImageFormat.Png);
            }
        }
    }
}
