using System;
using System.Windows.Forms;
using Solnetro.Forms;

namespace Solnetro
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its UI thread and dialogs.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
