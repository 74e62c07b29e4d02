// Stand-in for the PDFsharp 1.x GDI build the price-list PDF export was written against
// (XFont from a System.Drawing FontFamily, XFontStyle.Bold). The served PDFsharp 6 lacks those
// members, so these types keep the called members and draw through the PdfSharpCore package.
using System;
using Core = PdfSharpCore;
using CoreDrawing = PdfSharpCore.Drawing;
using CorePdf = PdfSharpCore.Pdf;

namespace PdfSharp
{
    public enum PageSize { Undefined, A0, A1, A2, A3, A4, A5, RA0, RA1, RA2, RA3, RA4, RA5, B4, B5, Letter, Legal }
}

namespace PdfSharp.Pdf
{
    public enum PdfFontEncoding { WinAnsi, Unicode }

    public class PdfDocument : IDisposable
    {
        internal readonly CorePdf.PdfDocument Core = new CorePdf.PdfDocument();

        public PdfDocument() { Outlines = new PdfOutlineCollection(Core.Outlines); }

        public PdfOutlineCollection Outlines { get; }
        public int PageCount { get { return Core.PageCount; } }

        public PdfPage AddPage() { return new PdfPage(Core.AddPage()); }
        public void Save(string path) { Core.Save(path); }
        public void Dispose() { Core.Dispose(); }
    }

    public class PdfPage
    {
        internal CorePdf.PdfPage Core;

        public PdfPage() { Core = new CorePdf.PdfPage(); }
        internal PdfPage(CorePdf.PdfPage core) { Core = core; }

        public PdfSharp.PageSize Size
        {
            get { return Enum.TryParse(Core.Size.ToString(), out PdfSharp.PageSize s) ? s : PdfSharp.PageSize.Undefined; }
            set { Core.Size = (Core.PageSize)Enum.Parse(typeof(Core.PageSize), value.ToString()); }
        }
    }

    public class PdfOutline
    {
        /// <summary>An outline not yet in a document (the caller replaces it with one Add returns).</summary>
        public PdfOutline() : this(new CorePdf.PdfOutline()) { }
        internal PdfOutline(CorePdf.PdfOutline core) { Outlines = new PdfOutlineCollection(core.Outlines); }
        public PdfOutlineCollection Outlines { get; }
    }

    public class PdfOutlineCollection
    {
        private readonly CorePdf.PdfOutlineCollection _core;
        internal PdfOutlineCollection(CorePdf.PdfOutlineCollection core) { _core = core; }

        /// <summary>A bookmark; with no page it only groups the bookmarks added under it.</summary>
        public PdfOutline Add(string title, PdfPage destinationPage)
        {
            return new PdfOutline(_core.Add(title, destinationPage != null ? destinationPage.Core : null));
        }
    }
}

namespace PdfSharp.Drawing
{
    using PdfSharp.Pdf;

    public enum XFontStyle { Regular = 0, Bold = 1, Italic = 2, BoldItalic = 3, Underline = 4, Strikeout = 8 }
    public enum XStringAlignment { Near, Center, Far }
    public enum XLineAlignment { Near, Center, Far, BaseLine }

    public struct XColor
    {
        internal CoreDrawing.XColor Core;
        internal XColor(CoreDrawing.XColor core) { Core = core; }
    }

    public static class XColors
    {
        public static XColor Black { get { return new XColor(CoreDrawing.XColors.Black); } }
        public static XColor Orange { get { return new XColor(CoreDrawing.XColors.Orange); } }
        public static XColor Transparent { get { return new XColor(CoreDrawing.XColors.Transparent); } }
        public static XColor White { get { return new XColor(CoreDrawing.XColors.White); } }
    }

    public abstract class XBrush
    {
        internal abstract CoreDrawing.XBrush Core { get; }
    }

    public class XSolidBrush : XBrush
    {
        private readonly CoreDrawing.XSolidBrush _core;
        public XSolidBrush(XColor color) { _core = new CoreDrawing.XSolidBrush(color.Core); }
        internal override CoreDrawing.XBrush Core { get { return _core; } }
    }

    public static class XBrushes
    {
        public static XBrush Black { get { return new XSolidBrush(XColors.Black); } }
    }

    public class XPen
    {
        internal readonly CoreDrawing.XPen Core;
        public XPen(XColor color, double width) { Core = new CoreDrawing.XPen(color.Core, width); }
    }

    public struct XRect
    {
        internal CoreDrawing.XRect Core;
        public XRect(double x, double y, double width, double height) { Core = new CoreDrawing.XRect(x, y, width, height); }
    }

    public class XPdfFontOptions
    {
        internal readonly CoreDrawing.XPdfFontOptions Core;
        public XPdfFontOptions(PdfFontEncoding encoding)
        {
            Core = new CoreDrawing.XPdfFontOptions(encoding == PdfFontEncoding.Unicode ? CorePdf.PdfFontEncoding.Unicode : CorePdf.PdfFontEncoding.WinAnsi);
        }
    }

    public class XFont
    {
        /// <summary>Family used when the requested one is not installed on the server.</summary>
        public const string FallbackFamily = "DejaVu Sans";

        internal readonly CoreDrawing.XFont Core;

        static XFont()
        {
            PdfSharpCore.Fonts.GlobalFontSettings.FontResolver = new CollectionFontResolver();
        }

        /// <summary>
        /// Only the family's name is used here. The face is looked up again by that name through
        /// the resolver set in the static constructor. PDFsharp's GDI build instead builds the font
        /// from the System.Drawing family object itself.
        /// </summary>
        public XFont(System.Drawing.FontFamily family, double emSize, XFontStyle style, XPdfFontOptions options)
            : this(family.Name, emSize, style, options) { }

        public XFont(string familyName, double emSize, XFontStyle style, XPdfFontOptions options)
        {
            var coreStyle = (CoreDrawing.XFontStyle)(int)style;
            try { Core = new CoreDrawing.XFont(familyName, emSize, coreStyle, options.Core); }
            catch (Exception) { Core = new CoreDrawing.XFont(FallbackFamily, emSize, coreStyle, options.Core); }
        }
    }

    /// <summary>
    /// PdfSharpCore's font lookup, which reads no TrueType collection (.ttc): a family installed
    /// only in a collection (the CJK fonts, such as WenQuanYi Zen Hei) is found through fontconfig
    /// (fc-list) and its face taken out of the collection as a font of its own.
    /// </summary>
    internal class CollectionFontResolver : Core.Fonts.IFontResolver
    {
        private readonly Core.Fonts.IFontResolver system = new Core.Utils.FontResolver();
        private static System.Collections.Generic.Dictionary<string, string> faces;

        public string DefaultFontName { get { return system.DefaultFontName; } }

        public Core.Fonts.FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string face;
            if (Faces().TryGetValue(familyName, out face)) return new Core.Fonts.FontResolverInfo(face, isBold, isItalic);
            return system.ResolveTypeface(familyName, isBold, isItalic);
        }

        public byte[] GetFont(string faceName)
        {
            int at = faceName.LastIndexOf('#');
            if (at > 0 && faceName.Substring(0, at).EndsWith(".ttc", StringComparison.OrdinalIgnoreCase))
                return Face(System.IO.File.ReadAllBytes(faceName.Substring(0, at)), int.Parse(faceName.Substring(at + 1)));
            return system.GetFont(faceName);
        }

        /// <summary>Each family name of the installed collections' faces: "file#index".</summary>
        private static System.Collections.Generic.Dictionary<string, string> Faces()
        {
            if (faces != null) return faces;
            var found = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("fc-list", "--format \"%{file}\\t%{index}\\t%{family}\\n\"") { UseShellExecute = false, RedirectStandardOutput = true });
                string line;
                while ((line = p.StandardOutput.ReadLine()) != null)
                {
                    string[] f = line.Split('\t');
                    if (f.Length < 3 || !f[0].EndsWith(".ttc", StringComparison.OrdinalIgnoreCase)) continue;
                    foreach (string family in f[2].Split(',')) if (!found.ContainsKey(family)) found[family] = f[0] + "#" + f[1];
                }
                p.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception) { }
            return faces = found;
        }

        /// <summary>Face index of a collection as a TrueType font: its table directory and tables.</summary>
        private static byte[] Face(byte[] ttc, int index)
        {
            Func<int, int> u32 = o => ttc[o] << 24 | ttc[o + 1] << 16 | ttc[o + 2] << 8 | ttc[o + 3];
            int start = u32(12 + 4 * index), n = ttc[start + 4] << 8 | ttc[start + 5], head = 12 + 16 * n, size = head;
            for (int i = 0; i < n; i++) size += (u32(start + 12 + 16 * i + 12) + 3) & ~3;
            byte[] ttf = new byte[size];
            Array.Copy(ttc, start, ttf, 0, head);
            for (int i = 0, at = head; i < n; i++)
            {
                int rec = 12 + 16 * i, len = u32(start + rec + 12);
                Array.Copy(ttc, u32(start + rec + 8), ttf, at, len);
                for (int b = 0; b < 4; b++) ttf[rec + 8 + b] = (byte)(at >> (24 - 8 * b));
                at += (len + 3) & ~3;
            }
            return ttf;
        }
    }

    public class XStringFormat
    {
        public XStringAlignment Alignment { get; set; }
        public XLineAlignment LineAlignment { get; set; }

        internal CoreDrawing.XStringFormat ToCore()
        {
            return new CoreDrawing.XStringFormat
            {
                Alignment = (CoreDrawing.XStringAlignment)(int)Alignment,
                LineAlignment = (CoreDrawing.XLineAlignment)(int)LineAlignment
            };
        }
    }

    public class XGraphics : IDisposable
    {
        private readonly CoreDrawing.XGraphics _core;
        private XGraphics(CoreDrawing.XGraphics core) { _core = core; }

        public static XGraphics FromPdfPage(PdfPage page) { return new XGraphics(CoreDrawing.XGraphics.FromPdfPage(page.Core)); }

        public void DrawRectangle(XPen pen, XBrush brush, double x, double y, double width, double height)
        {
            _core.DrawRectangle(pen.Core, brush.Core, x, y, width, height);
        }

        public void DrawRectangle(XBrush brush, double x, double y, double width, double height)
        {
            _core.DrawRectangle(brush.Core, x, y, width, height);
        }

        public void DrawLine(XPen pen, double x1, double y1, double x2, double y2)
        {
            _core.DrawLine(pen.Core, x1, y1, x2, y2);
        }

        public void DrawString(string s, XFont font, XBrush brush, XRect layoutRectangle, XStringFormat format)
        {
            // A null string draws nothing here, whereas PDFsharp's XGraphics.DrawString throws
            // ArgumentNullException for null text.
            _core.DrawString(s ?? "", font.Core, brush.Core, layoutRectangle.Core, format.ToCore());
        }

        public void Dispose() { _core.Dispose(); }
    }
}
