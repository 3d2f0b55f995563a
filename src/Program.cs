using System;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any form is created. False keeps controls on GDI text rendering
            // rather than GDI+.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());

        }
    }
}
