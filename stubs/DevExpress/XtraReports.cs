// Stand-in for the DevExpress reporting library (DevExpress.XtraReports): not the vendor's code.
// A report here is its parameters plus the rows of its DataSource. This machine has no printer, so
// ReportPrintTool.Print writes the report as text to a file in the print folder: the folder the
// environment variable RGSTATION_PRINT_DIR names, else "RGStation-print" under the temp folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.Parameters
{
    /// <summary>A named report value; Visible only says whether a user would be asked for it.</summary>
    public class Parameter
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component
    {
        public XtraReport() { Parameters = new List<Parameter>(); }

        /// <summary>The report's name, written at the top of the printout.</summary>
        public string Name { get; set; }

        /// <summary>The parameters, in the order they are printed.</summary>
        public List<Parameter> Parameters { get; private set; }

        /// <summary>The rows: an enumerable of objects whose public properties are the columns.</summary>
        public object DataSource { get; set; }

        /// <summary>The report as text: its name, each parameter, then one line per row.</summary>
        public string RenderText()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Report: " + (Name ?? GetType().Name));
            foreach (Parameter p in Parameters)
            {
                sb.AppendLine(p.Name + ": " + Format(p.Value));
            }
            sb.AppendLine("Rows:");
            IEnumerable rows = DataSource as IEnumerable;
            if (rows != null && !(DataSource is string))
            {
                foreach (object row in rows)
                {
                    List<string> cells = new List<string>();
                    if (row != null)
                    {
                        foreach (PropertyInfo pi in row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                        {
                            if (pi.CanRead && pi.GetIndexParameters().Length == 0)
                                cells.Add(pi.Name + "=" + Format(pi.GetValue(row, null)));
                        }
                    }
                    sb.AppendLine(string.Join("; ", cells));
                }
            }
            return sb.ToString();
        }

        private static string Format(object value)
        {
            if (value == null) return "";
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public class ReportPrintTool : IDisposable
    {
        private readonly XtraReport _report;

        public ReportPrintTool(XtraReport report, bool useAsyncDocumentCreation)
        {
            _report = report;
        }

        /// <summary>The folder printouts are written to.</summary>
        public static string PrintFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("RGSTATION_PRINT_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetTempPath(), "RGStation-print") : dir;
            }
        }

        /// <summary>Writes the report to a new file in the print folder.</summary>
        public void Print()
        {
            string dir = PrintFolder;
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, (_report.Name ?? _report.GetType().Name) + "_"
                + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + "_"
                + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
            File.WriteAllText(path, _report.RenderText(), Encoding.UTF8);
        }

        public void Dispose() { }
    }
}
