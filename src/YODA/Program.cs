using System;
using System.Windows.Forms;

namespace YODA
{
    static class Program
    {
        /// <summary>
        /// The program's start: the main window is the companies list.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ELMERIA.FormCompany());
        }
    }
}
