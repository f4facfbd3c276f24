// Stand-in for DevExpress.XtraCharts.ChartControl: a chart that draws its series' points as bars, lines, a pie or a
// funnel, with a legend on the side its Legend names; it can be saved as an image.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
namespace DevExpress.XtraCharts {
	public class ChartControl : Control {
		static readonly Color[] palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Chocolate, Color.CadetBlue, Color.Olive };
		public ChartControl() {
			Series = new SeriesCollection();
			Legend = new Legend();
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
		}
		public SeriesCollection Series { get; private set; }
		public Legend Legend { get; private set; }
		public void RefreshData() { Invalidate(); }
		public void ExportToImage(string filePath, ImageFormat format) {
			using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height))) {
				using (Graphics g = Graphics.FromImage(bitmap)) Draw(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
				bitmap.Save(filePath, format);
			}
		}
		protected override void OnPaint(PaintEventArgs e) { Draw(e.Graphics, ClientRectangle); }
		void Draw(Graphics g, Rectangle bounds) {
			g.Clear(BackColor);
			Series series = Series.FirstOrDefault();
			if (series == null || series.Points.Count == 0) return;
			List<SeriesPoint> points = series.Points.ToList();
			Rectangle plot = Rectangle.Inflate(bounds, -10, -10);
			if (Legend.Visibility != DevExpress.Utils.DefaultBoolean.False) plot = DrawLegend(g, plot, points, series);
			double max = Math.Max(points.Max(p => p.Values.FirstOrDefault()), 0);
			switch (series.ViewType) {
				case ViewType.Pie: {
					double total = points.Sum(p => Math.Max(0, p.Values.FirstOrDefault()));
					int size = Math.Min(plot.Width, plot.Height);
					Rectangle pie = new Rectangle(plot.Left + (plot.Width - size) / 2, plot.Top + (plot.Height - size) / 2, size, size);
					float start = -90;
					for (int i = 0; i < points.Count && total > 0; i++) {
						float sweep = (float)(360 * Math.Max(0, points[i].Values.FirstOrDefault()) / total);
						using (Brush brush = new SolidBrush(palette[i % palette.Length])) g.FillPie(brush, pie, start, sweep);
						start += sweep;
					}
					break;
				}
				case ViewType.Funnel: {
					int height = plot.Height / points.Count;
					for (int i = 0; i < points.Count; i++) {
						int width = max <= 0 ? 0 : (int)(plot.Width * points[i].Values.FirstOrDefault() / max);
						using (Brush brush = new SolidBrush(palette[i % palette.Length])) g.FillRectangle(brush, plot.Left + (plot.Width - width) / 2, plot.Top + i * height, width, height - 2);
					}
					break;
				}
				default: {
					g.DrawLine(Pens.Gray, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
					g.DrawLine(Pens.Gray, plot.Left, plot.Top, plot.Left, plot.Bottom);
					float step = plot.Width / (float)points.Count;
					PointF? last = null;
					for (int i = 0; i < points.Count; i++) {
						float height = max <= 0 ? 0 : (float)(plot.Height * points[i].Values.FirstOrDefault() / max);
						RectangleF bar = new RectangleF(plot.Left + i * step + step * 0.15f, plot.Bottom - height, step * 0.7f, height);
						if (series.ViewType == ViewType.Line) {
							PointF point = new PointF(bar.Left + bar.Width / 2, bar.Top);
							if (last.HasValue) g.DrawLine(new Pen(palette[0], 2), last.Value, point);
							last = point;
						}
						else using (Brush brush = new SolidBrush(palette[0])) g.FillRectangle(brush, bar);
						TextRenderer.DrawText(g, points[i].Argument, Font, new Rectangle((int)(plot.Left + i * step), plot.Bottom + 1, (int)step, Font.Height), ForeColor);
					}
					break;
				}
			}
		}
		Rectangle DrawLegend(Graphics g, Rectangle plot, List<SeriesPoint> points, Series series) {
			int width = 120, line = Font.Height + 2;
			bool byPoint = series.ViewType == ViewType.Pie || series.ViewType == ViewType.Funnel;
			List<string> names = byPoint ? points.Select(p => p.Argument).ToList() : new List<string> { series.Name };
			Rectangle legend;
			switch (Legend.AlignmentHorizontal) {
				case LegendAlignmentHorizontal.LeftOutside: legend = new Rectangle(plot.Left, plot.Top, width, plot.Height); plot = new Rectangle(plot.Left + width, plot.Top, plot.Width - width, plot.Height); break;
				case LegendAlignmentHorizontal.Center:
					if (Legend.AlignmentVertical == LegendAlignmentVertical.TopOutside) { legend = new Rectangle(plot.Left, plot.Top, plot.Width, line * names.Count); plot = new Rectangle(plot.Left, plot.Top + legend.Height, plot.Width, plot.Height - legend.Height); }
					else { legend = new Rectangle(plot.Left, plot.Bottom - line * names.Count, plot.Width, line * names.Count); plot = new Rectangle(plot.Left, plot.Top, plot.Width, plot.Height - legend.Height - Font.Height); }
					break;
				default: legend = new Rectangle(plot.Right - width, plot.Top, width, plot.Height); plot = new Rectangle(plot.Left, plot.Top, plot.Width - width, plot.Height); break;
			}
			for (int i = 0; i < names.Count; i++) {
				using (Brush brush = new SolidBrush(palette[(byPoint ? i : 0) % palette.Length])) g.FillRectangle(brush, legend.Left + 4, legend.Top + i * line + 3, 10, 10);
				TextRenderer.DrawText(g, names[i], Font, new Point(legend.Left + 18, legend.Top + i * line), ForeColor);
			}
			return plot;
		}
	}
}
