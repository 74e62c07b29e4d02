// Stand-in for the platform's report output service: turns a filled report (the XML the report
// engine returns) into a PDF, one line per text element, pages of A4, through PdfSharpCore, in a
// Chinese font where one is installed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace BraraRia.N_MISPROAS.MISproAS
{
    public static class ReportService
    {
        /// <summary>Writes the report as PDF into output (left open, positioned at its end).</summary>
        public static void Rpt2Pdf(string reportXml, Stream output)
        {
            List<string> lines = TextLines(reportXml ?? "");
            using (var doc = new PdfDocument())
            {
                // A Chinese font (read out of its collection by the PDF stand-in's font lookup), else the fallback.
                XFont font = new PdfSharp.Drawing.XFont("WenQuanYi Zen Hei", 10, PdfSharp.Drawing.XFontStyle.Regular, new PdfSharp.Drawing.XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode)).Core;
                const double margin = 40, lineHeight = 14;
                PdfPage page = null;
                XGraphics g = null;
                double y = 0;
                foreach (string line in lines.DefaultIfEmpty(""))
                {
                    if (page == null || y + lineHeight > page.Height.Point - margin)
                    {
                        g?.Dispose();
                        page = doc.AddPage();
                        page.Size = PdfSharpCore.PageSize.A4;
                        g = XGraphics.FromPdfPage(page);
                        y = margin;
                    }
                    g.DrawString(line, font, XBrushes.Black, new XRect(margin, y, page.Width.Point - 2 * margin, lineHeight), XStringFormats.TopLeft);
                    y += lineHeight;
                }
                g?.Dispose();
                doc.Save(output, false);
            }
        }

        /// <summary>The text of each element that holds text, in document order; text that is not
        /// XML is taken line by line.</summary>
        private static List<string> TextLines(string xml)
        {
            try
            {
                XDocument d = XDocument.Parse(xml);
                return d.Descendants()
                    .Where(e => !e.HasElements && !string.IsNullOrWhiteSpace(e.Value))
                    .Select(e => e.Value.Trim())
                    .ToList();
            }
            catch (System.Xml.XmlException)
            {
                return xml.Replace("\r\n", "\n").Split('\n').ToList();
            }
        }
    }
}
