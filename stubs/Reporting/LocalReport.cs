// Plain stand-in for the Microsoft Report Viewer (WinForms) library, written from this project's callers, not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// The data sources of a local report. The project adds none (its report has no data sets,
    /// only parameters), so the stand-in holds none.
    /// </summary>
    public class ReportDataSourceCollection
    {
        /// <summary>Removes every data source: there are none to remove.</summary>
        public void Clear()
        {
        }
    }

    /// <summary>
    /// A report processed in this process. The stand-in does not lay out the report definition:
    /// <see cref="Render"/> writes a one-page PDF with the report's name and one line
    /// <c>name: value</c> per parameter set, in the order they were first set.
    /// </summary>
    public class LocalReport
    {
        private readonly List<ReportParameter> _parameters = new List<ReportParameter>();
        private readonly ReportDataSourceCollection _dataSources = new ReportDataSourceCollection();

        /// <summary>Path of the report definition (.rdlc); only its file name is used, as the report's title.</summary>
        public string ReportPath { get; set; }

        /// <summary>Whether the report may show images from outside paths; kept as set.</summary>
        public bool EnableExternalImages { get; set; }

        /// <summary>The data sources (none).</summary>
        public ReportDataSourceCollection DataSources
        {
            get { return _dataSources; }
        }

        /// <summary>Sets one parameter; a parameter of the same name set before is replaced in place.</summary>
        /// <param name="parameter">The parameter.</param>
        public void SetParameters(ReportParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            int index = _parameters.FindIndex(p => string.Equals(p.Name, parameter.Name, StringComparison.Ordinal));
            if (index >= 0)
            {
                _parameters[index] = parameter;
            }
            else
            {
                _parameters.Add(parameter);
            }
        }

        /// <summary>Nothing to reload: parameters are read when the report is rendered.</summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// Renders the report. Only the "PDF" format is supported: the result is the bytes of a
        /// one-page PDF file.
        /// </summary>
        /// <param name="format">"PDF" (any case).</param>
        /// <param name="deviceInfo">Device settings; ignored.</param>
        /// <returns>The file's bytes.</returns>
        /// <exception cref="InvalidOperationException">No report path was set.</exception>
        /// <exception cref="NotSupportedException">A format other than PDF.</exception>
        public byte[] Render(string format, string deviceInfo)
        {
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("The report stand-in renders only PDF, not '" + format + "'.");
            }
            if (string.IsNullOrEmpty(ReportPath))
            {
                throw new InvalidOperationException("The report definition has not been specified.");
            }
            List<string> lines = new List<string>();
            foreach (ReportParameter parameter in _parameters)
            {
                List<string> values = new List<string>();
                foreach (string value in parameter.Values)
                {
                    values.Add(value ?? string.Empty);
                }
                lines.Add(parameter.Name + ": " + string.Join(", ", values));
            }
            return PdfPage.Write(ReportTitle(ReportPath), lines);
        }

        private static string ReportTitle(string path)
        {
            // The path may use either separator (the callers build Windows paths).
            string name = path.Substring(Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/')) + 1);
            int dot = name.LastIndexOf('.');
            return dot > 0 ? name.Substring(0, dot) : name;
        }
    }

    /// <summary>
    /// Writes a minimal PDF file: one A4 page of text in the standard Helvetica fonts.
    /// </summary>
    internal static class PdfPage
    {
        private const double PageWidth = 595;
        private const double PageHeight = 842;
        private const double Margin = 50;
        private const int MaxLineLength = 150;

        /// <summary>The file's bytes: a bold title line, then the lines, sized so they all fit on the page.</summary>
        internal static byte[] Write(string title, IList<string> lines)
        {
            double top = PageHeight - Margin;
            double first = top - 28;
            double leading = Math.Min(13, (first - Margin) / Math.Max(1, lines.Count));
            double fontSize = leading * 0.8;

            StringBuilder content = new StringBuilder();
            content.Append("BT\n/F2 14 Tf\n").Append(Num(Margin)).Append(' ').Append(Num(top - 14)).Append(" Td\n")
                   .Append(Literal(title)).Append(" Tj\nET\n");
            if (lines.Count > 0)
            {
                content.Append("BT\n/F1 ").Append(Num(fontSize)).Append(" Tf\n").Append(Num(leading)).Append(" TL\n")
                       .Append(Num(Margin)).Append(' ').Append(Num(first - fontSize)).Append(" Td\n");
                for (int i = 0; i < lines.Count; i++)
                {
                    string line = lines[i] ?? string.Empty;
                    if (line.Length > MaxLineLength)
                    {
                        line = line.Substring(0, MaxLineLength - 3) + "...";
                    }
                    if (i > 0)
                    {
                        content.Append("T* ");
                    }
                    content.Append(Literal(line)).Append(" Tj\n");
                }
                content.Append("ET\n");
            }
            string stream = content.ToString();

            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Num(PageWidth) + " " + Num(PageHeight) + "]"
                    + " /Resources << /Font << /F1 4 0 R /F2 5 0 R >> >> /Contents 6 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>",
                "<< /Length " + stream.Length.ToString(CultureInfo.InvariantCulture) + " >>\nstream\n" + stream + "endstream",
                "<< /Title " + Literal(title) + " /Producer (Report stand-in) /CreationDate (D:"
                    + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ") >>"
            };

            using (MemoryStream output = new MemoryStream())
            {
                Ascii(output, "%PDF-1.4\n");
                output.Write(new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' }, 0, 6);
                long[] offsets = new long[objects.Length];
                for (int i = 0; i < objects.Length; i++)
                {
                    offsets[i] = output.Position;
                    Ascii(output, (i + 1).ToString(CultureInfo.InvariantCulture) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = output.Position;
                StringBuilder table = new StringBuilder();
                table.Append("xref\n0 ").Append(objects.Length + 1).Append('\n');
                table.Append("0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
                }
                table.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R /Info 7 0 R >>\n");
                table.Append("startxref\n").Append(xref.ToString(CultureInfo.InvariantCulture)).Append("\n%%EOF\n");
                Ascii(output, table.ToString());
                return output.ToArray();
            }
        }

        private static void Ascii(Stream output, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            output.Write(bytes, 0, bytes.Length);
        }

        private static string Num(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>A PDF string literal in WinAnsi (Windows-1252) code, written in ASCII with escapes.</summary>
        private static string Literal(string text)
        {
            byte[] bytes = Encoding.GetEncoding(1252).GetBytes(text ?? string.Empty);
            StringBuilder literal = new StringBuilder("(");
            foreach (byte b in bytes)
            {
                if (b == '(' || b == ')' || b == '\\')
                {
                    literal.Append('\\').Append((char)b);
                }
                else if (b < 32 || b > 126)
                {
                    literal.Append('\\').Append(Convert.ToString(b, 8).PadLeft(3, '0'));
                }
                else
                {
                    literal.Append((char)b);
                }
            }
            return literal.Append(')').ToString();
        }
    }
}
