using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TelvaVia.WorkshopDrawings.Image
{
    /// <summary>
    /// Draws the shape of one bar of a rebar set (its centreline seen square to the bar's plane)
    /// with the length of each straight segment, and saves it as a PNG named after the element in
    /// the given folder.
    /// </summary>
    public class RebarImageGenerator
    {
        protected readonly Func<double, string> LengthToText;
        protected readonly Document Doc;
        protected readonly string Folder;
        protected readonly RebarImageOptions Options;

        protected RebarImageGenerator(Func<double, string> lengthToText, Document doc, string folder, RebarImageOptions options)
        {
            LengthToText = lengthToText;
            Doc = doc;
            Folder = folder;
            Options = options ?? new RebarImageOptions();
        }

        public static RebarImageGenerator Create(Func<double, string> lengthToText, Document doc, string folder, RebarImageOptions options)
        {
            return new RebarImageGenerator(lengthToText, doc, folder, options);
        }

        /// <summary>
        /// The image file of the rebar; its path.
        /// </summary>
        public string Generate(Rebar rebar)
        {
            return Draw(rebar, rebar.GetCenterlineCurves(false, true, true, MultiplanarOption.IncludeOnlyPlanarCurves, 0), rebar.Normal);
        }

        /// <summary>
        /// Path of the image of an element: "Rebar_" and its unique id, in the folder.
        /// </summary>
        public string GetImagePath(Element bar)
        {
            return Path.Combine(Folder, "Rebar_" + bar.UniqueId + ".png");
        }

        protected string Draw(Element bar, IList<Curve> curves, XYZ normal)
        {
            if (curves == null || curves.Count == 0)
                throw new ArgumentException("The rebar has no centreline.");

            // a frame in the bar's plane: x along the first segment, y square to it in the plane
            var first = curves[0];
            var origin = first.GetEndPoint(0);
            var x = (first.GetEndPoint(1) - origin).Normalize();
            var n = normal.Normalize();
            var y = n.CrossProduct(x);
            if (y.IsZeroLength())
                y = x.CrossProduct(XYZ.BasisZ).IsZeroLength() ? XYZ.BasisY : XYZ.BasisZ.CrossProduct(x).Normalize();

            var planar = curves.Select(c => Tessellate(c).Select(p => new PointF((float)(p - origin).DotProduct(x), (float)(p - origin).DotProduct(y))).ToArray()).ToList();
            var all = planar.SelectMany(p => p).ToList();
            float minX = all.Min(p => p.X), maxX = all.Max(p => p.X), minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
            float spanX = Math.Max(maxX - minX, 1e-6f), spanY = Math.Max(maxY - minY, 1e-6f);
            float scale = Math.Min((Options.Width - 2 * Options.Margin) / spanX, (Options.Height - 2 * Options.Margin) / spanY);
            float offX = (Options.Width - spanX * scale) / 2, offY = (Options.Height - spanY * scale) / 2;
            PointF ToPixel(PointF p) => new PointF(offX + (p.X - minX) * scale, Options.Height - (offY + (p.Y - minY) * scale));

            Directory.CreateDirectory(Folder);
            var path = GetImagePath(bar);
            using (var bitmap = new Bitmap(Options.Width, Options.Height))
            using (var g = Graphics.FromImage(bitmap))
            using (var pen = new Pen(Color.Black, Options.LineWidth))
            using (var font = new Font(FontFamily.GenericSansSerif, Options.FontSize))
            {
                g.Clear(Color.White);
                for (int i = 0; i < curves.Count; i++)
                {
                    var pixels = planar[i].Select(ToPixel).ToArray();
                    if (pixels.Length > 1)
                        g.DrawLines(pen, pixels);
                    if (Options.ShowSegmentLengths && curves[i] is Line)
                    {
                        var mid = new PointF((pixels[0].X + pixels[pixels.Length - 1].X) / 2, (pixels[0].Y + pixels[pixels.Length - 1].Y) / 2);
                        var text = LengthToText(curves[i].Length);
                        var size = g.MeasureString(text, font);
                        g.DrawString(text, font, Brushes.Black, mid.X - size.Width / 2, mid.Y - size.Height - Options.LineWidth);
                    }
                }
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        private static IEnumerable<XYZ> Tessellate(Curve c)
        {
            if (c is Line)
                return new[] { c.GetEndPoint(0), c.GetEndPoint(1) };
            return Enumerable.Range(0, 17).Select(i => c.Evaluate(i / 16.0, true));
        }
    }
}
