using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CIEchartLib
{
    /// <summary>
    /// CIE 1931 xy chromaticity chart with markers. Dragging a rectangle with the left button
    /// zooms into it.
    /// </summary>
    public class CIEchartCtrl : UserControl
    {
        // CIE 1931 2° spectral locus (x, y), 380 to 700 nm every 5 nm.
        private static readonly float[,] SpectralLocus = {
            { 0.17411f, 0.00496f }, { 0.17401f, 0.00498f }, { 0.17380f, 0.00492f }, { 0.17356f, 0.00492f },
            { 0.17334f, 0.00480f }, { 0.17302f, 0.00478f }, { 0.17258f, 0.00480f }, { 0.17209f, 0.00483f },
            { 0.17141f, 0.00510f }, { 0.17030f, 0.00579f }, { 0.16888f, 0.00690f }, { 0.16690f, 0.00855f },
            { 0.16441f, 0.01086f }, { 0.16111f, 0.01379f }, { 0.15664f, 0.01771f }, { 0.15099f, 0.02274f },
            { 0.14396f, 0.02970f }, { 0.13550f, 0.03988f }, { 0.12412f, 0.05780f }, { 0.10960f, 0.08684f },
            { 0.09129f, 0.13270f }, { 0.06871f, 0.20072f }, { 0.04539f, 0.29498f }, { 0.02346f, 0.41270f },
            { 0.00817f, 0.53842f }, { 0.00386f, 0.65482f }, { 0.01387f, 0.75019f }, { 0.03885f, 0.81202f },
            { 0.07430f, 0.83380f }, { 0.11416f, 0.82621f }, { 0.15472f, 0.80586f }, { 0.19288f, 0.78163f },
            { 0.22962f, 0.75433f }, { 0.26578f, 0.72432f }, { 0.30160f, 0.69231f }, { 0.33736f, 0.65885f },
            { 0.37310f, 0.62445f }, { 0.40873f, 0.58961f }, { 0.44406f, 0.55472f }, { 0.47878f, 0.52020f },
            { 0.51249f, 0.48659f }, { 0.54479f, 0.45443f }, { 0.57515f, 0.42423f }, { 0.60293f, 0.39650f },
            { 0.62704f, 0.37249f }, { 0.64823f, 0.35140f }, { 0.66576f, 0.33401f }, { 0.68008f, 0.31975f },
            { 0.69151f, 0.30834f }, { 0.70061f, 0.29930f }, { 0.70792f, 0.29203f }, { 0.71403f, 0.28593f },
            { 0.71903f, 0.28094f }, { 0.72303f, 0.27695f }, { 0.72599f, 0.27401f }, { 0.72827f, 0.27173f },
            { 0.72997f, 0.27003f }, { 0.73109f, 0.26891f }, { 0.73199f, 0.26801f }, { 0.73272f, 0.26728f },
            { 0.73342f, 0.26658f }, { 0.73405f, 0.26595f }, { 0.73439f, 0.26561f }, { 0.73459f, 0.26541f },
            { 0.73469f, 0.26531f } };
        /// <summary>
        /// The locus table has one row every 5 nm from here, so a wavelength maps to row (nm - 380)
        /// / 5. For example, 520 nm is row 28 and 700 nm is row 64, the last.
        /// </summary>
        private const int FirstWavelength = 380;
        /// <summary>
        /// Each value must be a multiple of 5 between 380 and 700. Any other value reads the wrong
        /// row or runs past the end of the table.
        /// </summary>
        private static readonly int[] LabelledWavelengths = { 460, 470, 480, 490, 500, 510, 520, 540, 560, 580, 600, 620, 700 };
        /// <summary>
        /// This box holds the whole locus, whose largest x is about 0.735 and largest y about
        /// 0.834. ZoomOut returns to it and IsZoomed compares against it.
        /// </summary>
        private static readonly RectangleF FullView = new RectangleF(0f, 0f, 0.8f, 0.9f);
        /// <summary>
        /// Pixel margins that leave room for the axis labels, which are drawn left of and below the
        /// plot area.
        /// </summary>
        private const int MarginLeft = 34, MarginBottom = 18, MarginTop = 6, MarginRight = 8;

        private RectangleF view = FullView;
        private readonly List<PointF> markers = new List<PointF>();
        private Point mousePos;
        private bool mouseInside;
        private Point dragStart;
        private bool dragging;

        private Color gridColor = Color.Silver;
        private Color planckianLocusColor = Color.Gray;
        private Font textFont = new Font("Arial", 8F);
        private bool showGrid = true;
        private bool showPlanckianLocus = true;
        private bool showWavelengths = true;
        private bool showReferenceLines = true;

        public CIEchartCtrl()
        {
            // Every mouse move can invalidate the control, so double buffering avoids flicker.
            // ResizeRedraw is needed because every mapping depends on the control's size.
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        public bool ControlKeyPressed { get; set; }
        public bool GamutEnabled { get; set; }
        public bool ShowEdges { get; set; }
        public bool ShowVectors { get; set; }
        /// <summary>
        /// Keeps a zoomed view inside the diagram.
        /// </summary>
        public bool LimitCoordinates { get; set; }

        public Color GridColor { get { return gridColor; } set { gridColor = value; Invalidate(); } }
        public Color PlanckianLocusColor { get { return planckianLocusColor; } set { planckianLocusColor = value; Invalidate(); } }
        public Font TextFont { get { return textFont; } set { textFont = value; Invalidate(); } }
        public bool ShowGrid { get { return showGrid; } set { showGrid = value; Invalidate(); } }
        public bool ShowPlanckianLocus { get { return showPlanckianLocus; } set { showPlanckianLocus = value; Invalidate(); } }
        public bool ShowWavelengths { get { return showWavelengths; } set { showWavelengths = value; Invalidate(); } }
        /// <summary>
        /// Lines through the mouse position, labelled with its x and y.
        /// </summary>
        public bool ShowReferenceLines { get { return showReferenceLines; } set { showReferenceLines = value; Invalidate(); } }

        public int MarkersCount
        {
            get { return markers.Count; }
        }

        public void ClearMarkers()
        {
            markers.Clear();
            Invalidate();
        }

        public void AddMarker(float x, float y, bool Redraw)
        {
            markers.Add(new PointF(x, y));
            if (Redraw) Invalidate();
        }

        public bool IsZoomed()
        {
            // This is an exact comparison. A drag that LimitCoordinates clips back to exactly
            // FullView also counts as not zoomed.
            return view != FullView;
        }

        public void ZoomOut()
        {
            view = FullView;
            Invalidate();
        }

        public void SavePictureAsBMP(string FileName)
        {
            // Bitmap throws on a zero width or height, for example on a collapsed control, so each
            // side is at least 1 pixel.
            using (Bitmap picture = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(picture))
                {
                    DrawChart(g);
                }
                picture.Save(FileName, ImageFormat.Bmp);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawChart(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                dragStart = e.Location;
                dragging = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            mousePos = e.Location;
            mouseInside = true;
            // The mouse position is drawn only as the drag rectangle or the reference lines, so
            // other moves need no repaint.
            if (dragging || showReferenceLines) Invalidate();
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Repainting here removes the reference lines once the pointer has left.
            mouseInside = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Ends a drag: a rectangle of a few pixels or more becomes the new view.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragging && e.Button == MouseButtons.Left)
            {
                dragging = false;
                // Both sides must exceed 4 pixels, so a plain click or a thin stroke never becomes
                // a degenerate view.
                if (Math.Abs(e.X - dragStart.X) > 4 && Math.Abs(e.Y - dragStart.Y) > 4)
                {
                    PointF a = ToChart(dragStart), b = ToChart(e.Location);
                    // Screen y grows downwards while chart y grows upwards, so the corners are put
                    // in order after conversion.
                    RectangleF zoom = RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
                    if (LimitCoordinates) zoom.Intersect(FullView);
                    // Intersect leaves an empty rectangle when the drag lies wholly outside
                    // FullView. In that case the current view is kept.
                    if (zoom.Width > 0 && zoom.Height > 0) view = zoom;
                }
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        private Rectangle PlotArea
        {
            // The area is kept at least 1 pixel wide and high, so ToChart never divides by zero on
            // a tiny control.
            get { return Rectangle.FromLTRB(MarginLeft, MarginTop, Math.Max(MarginLeft + 1, Width - MarginRight), Math.Max(MarginTop + 1, Height - MarginBottom)); }
        }

        private PointF ToScreen(float x, float y)
        {
            Rectangle area = PlotArea;
            // The y axis is flipped, so view.Y sits on the bottom edge. With the full view, x =
            // 0.4 lands halfway across the area.
            return new PointF(area.Left + (x - view.X) / view.Width * area.Width, area.Bottom - (y - view.Y) / view.Height * area.Height);
        }

        private PointF ToChart(Point p)
        {
            Rectangle area = PlotArea;
            // This is the exact inverse of ToScreen and uses the same PlotArea.
            return new PointF(view.X + (p.X - area.Left) * view.Width / area.Width, view.Y + (area.Bottom - p.Y) * view.Height / area.Height);
        }

        /// <summary>
        /// x, y of a black body at Kelvin (Kim et al. cubic approximation, 1667 K to 25000 K).
        /// </summary>
        private static PointF PlanckianPoint(double t)
        {
            // The formulas hold only from 1667 K to 25000 K, and t must be non-zero. The caller
            // stays within that range.
            double x = t <= 4000
                ? -0.2661239e9 / (t * t * t) - 0.2343589e6 / (t * t) + 0.8776956e3 / t + 0.179910
                : -3.0258469e9 / (t * t * t) + 2.1070379e6 / (t * t) + 0.2226347e3 / t + 0.240390;
            double y = t <= 2222 ? -1.1063814 * x * x * x - 1.34811020 * x * x + 2.18555832 * x - 0.20219683
                : t <= 4000 ? -0.9549476 * x * x * x - 1.37418593 * x * x + 2.09137015 * x - 0.16748867
                : 3.0817580 * x * x * x - 5.87338670 * x * x + 3.75112997 * x - 0.37001483;
            return new PointF((float)x, (float)y);
        }

        private void DrawChart(Graphics g)
        {
            Rectangle area = PlotArea;
            g.Clear(BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillRectangle(Brushes.White, area);

            // Grid lines and their labels, about five to ten per axis whatever the zoom.
            float step = 0.001f;
            // Takes the largest step that still gives at least four lines. A width of 0.8 gives
            // 0.1 (8 lines), a width of 0.03 gives 0.005 (6 lines), and below 0.008 the step stays
            // 0.001.
            foreach (float s in new float[] { 0.1f, 0.05f, 0.02f, 0.01f, 0.005f, 0.002f })
            {
                if (view.Width / s >= 4) { step = s; break; }
            }
            using (Pen gridPen = new Pen(gridColor))
            using (Brush textBrush = new SolidBrush(ForeColor))
            {
                // Starts at the first multiple of step at or past the left edge. The 1e-6 slack
                // keeps the line on the right edge despite float drift from repeated addition.
                for (float v = (float)Math.Ceiling(view.X / step) * step; v <= view.Right + 1e-6f; v += step)
                {
                    PointF p = ToScreen(v, view.Y);
                    if (showGrid) g.DrawLine(gridPen, p.X, area.Top, p.X, area.Bottom);
                    g.DrawString(v.ToString("0.0##"), textFont, textBrush, p.X - 10, area.Bottom + 2);
                }
                for (float v = (float)Math.Ceiling(view.Y / step) * step; v <= view.Bottom + 1e-6f; v += step)
                {
                    PointF p = ToScreen(view.X, v);
                    if (showGrid) g.DrawLine(gridPen, area.Left, p.Y, area.Right, p.Y);
                    g.DrawString(v.ToString("0.0##"), textFont, textBrush, 2, p.Y - 6);
                }
                g.DrawRectangle(Pens.Gray, area);
                // Clipping keeps the locus, markers and lines inside the plot area when zoomed in.
                g.SetClip(area);

                // Spectral locus, closed by the line of purples.
                PointF[] locus = new PointF[SpectralLocus.GetLength(0)];
                for (int i = 0; i < locus.Length; i++) locus[i] = ToScreen(SpectralLocus[i, 0], SpectralLocus[i, 1]);
                // DrawPolygon joins 700 nm back to 380 nm, and that closing edge is the line of
                // purples.
                g.DrawPolygon(Pens.Black, locus);

                if (showPlanckianLocus)
                {
                    List<PointF> planck = new List<PointF>();
                    // Steps of 5% give about 56 points spaced evenly on a log scale. The end point
                    // is added after the loop so the curve reaches exactly 25000 K.
                    for (double t = 1667; t < 25000; t *= 1.05) planck.Add(PlanckianPoint(t));
                    planck.Add(PlanckianPoint(25000));
                    using (Pen planckPen = new Pen(planckianLocusColor, 1.5f))
                    {
                        g.DrawLines(planckPen, planck.ConvertAll(p => ToScreen(p.X, p.Y)).ToArray());
                    }
                }

                foreach (PointF m in markers)
                {
                    PointF p = ToScreen(m.X, m.Y);
                    g.DrawEllipse(Pens.Red, p.X - 3, p.Y - 3, 6, 6);
                    g.DrawLine(Pens.Red, p.X - 5, p.Y, p.X + 5, p.Y);
                    g.DrawLine(Pens.Red, p.X, p.Y - 5, p.X, p.Y + 5);
                }

                if (dragging)
                {
                    using (Pen dragPen = new Pen(Color.Blue) { DashStyle = DashStyle.Dot })
                    {
                        g.DrawRectangle(dragPen, Math.Min(dragStart.X, mousePos.X), Math.Min(dragStart.Y, mousePos.Y), Math.Abs(mousePos.X - dragStart.X), Math.Abs(mousePos.Y - dragStart.Y));
                    }
                }
                else if (showReferenceLines && mouseInside && area.Contains(mousePos))
                {
                    PointF xy = ToChart(mousePos);
                    using (Pen refPen = new Pen(Color.DimGray) { DashStyle = DashStyle.Dash })
                    {
                        g.DrawLine(refPen, area.Left, mousePos.Y, area.Right, mousePos.Y);
                        g.DrawLine(refPen, mousePos.X, area.Top, mousePos.X, area.Bottom);
                    }
                    g.DrawString("x=" + xy.X.ToString("0.0000") + " y=" + xy.Y.ToString("0.0000"), textFont, textBrush, area.Left + 4, area.Top + 4);
                }
                g.ResetClip();

                // Labels are drawn unclipped so that they stay whole beside the locus.
                if (showWavelengths)
                {
                    foreach (int nm in LabelledWavelengths)
                    {
                        int i = (nm - FirstWavelength) / 5;
                        // Labels stand outwards from the equal-energy white point.
                        double dx = SpectralLocus[i, 0] - 0.3333, dy = SpectralLocus[i, 1] - 0.3333, len = Math.Sqrt(dx * dx + dy * dy);
                        PointF p = locus[i];
                        // The labels are unclipped, so points outside the plot area are skipped
                        // rather than drawn over the margins.
                        if (!area.Contains(Point.Round(p))) continue;
                        g.FillEllipse(Brushes.Black, p.X - 2, p.Y - 2, 4, 4);
                        SizeF size = g.MeasureString(nm.ToString(), textFont);
                        g.DrawString(nm.ToString(), textFont, textBrush, p.X + (float)(dx / len) * 12 - size.Width / 2, p.Y - (float)(dy / len) * 12 - size.Height / 2);
                    }
                }
            }
        }
    }
}
