/*
 * Wraps a report object so it can be printed in one call: PrintReport builds a ReportPrinter
 * around the given report and prints it through a DevExpress ReportPrintTool. The disposal members
 * only track a disposed flag.
 */
using System;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;

namespace CabineTRACK.CALVENEX.RGStation
{
    internal class ReportPrinter:IDisposable
    {
        const string    REPORTPATH                      = @"..\bin\Debug\Reports\Estop.repx";
        const string    PRINTER_NAME                    = @"Microsoft XPS Document Writer";

        bool            _disposed;
        internal XtraReport1    _rpt;

        /// <summary>
        /// The report may be null, and Print then returns without doing anything.
        /// </summary>
        public ReportPrinter(XtraReport1 rpt)
        {
            _rpt                                        = rpt;
        }

        public void Print(bool bPreview)
        {
            if (null == _rpt)
            {
                return;
            }

            // A new tool is made for each call and disposed once Print returns; the wrapped report
            // itself is not disposed here.
            using (ReportPrintTool printTool = new ReportPrintTool(_rpt, false))
                printTool.Print();
        }

        public static void PrintReport(XtraReport1 palletReport, bool showPreview)
        {
            ReportPrinter report = new ReportPrinter(palletReport);
            report.Print(showPreview);
        }

        #region "IDisposable Members"
        #region Dispose
        /// <summary>
        /// Dispose
        /// </summary>
        void IDisposable.Dispose()
        {
            // Declared as an explicit interface member, so it is reachable only through
            // IDisposable, for example a using block; a second call returns early on the _disposed
            // flag.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion // Dispose

        #region Dispose(bool disposing)
        /// <summary>
        /// Dispose(bool disposing)
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check if gracefully disposal has been done ready allready
            if (_disposed)
            {
                return;
            }

            // Set the disposal status
            _disposed = true; 
        }
        #endregion // Dispose(bool disposing)
        #endregion // "IDisposable Members"
    }
}
