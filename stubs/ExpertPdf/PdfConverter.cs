// Stand-in for ExpertPdf.HtmlToPdf (PdfConverter): renders HTML to PDF with Debian's wkhtmltopdf.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace ExpertPdf.HtmlToPdf
{
    public enum PdfCompressionLevel { Normal, AboveNormal }

    /// <summary>
    /// Margins are in points. Compression, JPEG and sizing options are kept but not applied: the
    /// Debian wkhtmltopdf (unpatched Qt) has no switch for them.
    /// </summary>
    public class PdfDocumentOptions
    {
        public PdfCompressionLevel PdfCompressionLevel { get; set; }
        public bool JpegCompressionEnabled { get; set; }
        public int JpegCompressionLevel { get; set; }
        public bool FitWidth { get; set; }
        public bool AutoSizePdfPage { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int TopMargin { get; set; }
        public int BottomMargin { get; set; }
    }

    public class PdfConverter
    {
        private PdfDocumentOptions _options = new PdfDocumentOptions();

        /// <summary>Page width and height of the HTML viewer in pixels; 0 takes wkhtmltopdf's own.</summary>
        public PdfConverter(int pageWidth, int pageHeight) { }

        public PdfDocumentOptions PdfDocumentOptions { get { return _options; } }
        public bool AvoidImageBreak { get; set; }
        /// <summary>Recorded only; it unlocks nothing.</summary>
        public string LicenseKey { get; set; }

        /// <summary>url is an http(s) address or a local HTML file (backslashes allowed).</summary>
        public byte[] GetPdfBytesFromUrl(string url)
        {
            string pdf = Path.GetTempFileName();
            try
            {
                if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    url = url.Replace('\\', '/');

                // This wkhtmltopdf applies margins only when all four are given, and in mm.
                ProcessStartInfo psi = new ProcessStartInfo("wkhtmltopdf", string.Format(CultureInfo.InvariantCulture,
                    "--enable-local-file-access -T {0}mm -B {1}mm -L {2}mm -R {3}mm \"{4}\" \"{5}\"",
                    Mm(_options.TopMargin), Mm(_options.BottomMargin), Mm(_options.LeftMargin), Mm(_options.RightMargin), url, pdf));
                psi.UseShellExecute = false;
                psi.RedirectStandardError = true;
                psi.EnvironmentVariables["QT_QPA_PLATFORM"] = "offscreen";

                string erro;
                using (Process p = Process.Start(psi))
                {
                    erro = p.StandardError.ReadToEnd().Trim();
                    p.WaitForExit();
                }
                // It exits 1 also when only a linked resource failed, so the written PDF decides.
                byte[] bytes = File.ReadAllBytes(pdf);
                if (bytes.Length == 0)
                    throw new Exception("Falha ao converter " + url + " para PDF: " + erro.Substring(erro.LastIndexOf('\n') + 1));
                return bytes;
            }
            finally
            {
                File.Delete(pdf);
            }
        }

        private static double Mm(int pontos)
        {
            return pontos * 25.4 / 72;
        }
    }
}
