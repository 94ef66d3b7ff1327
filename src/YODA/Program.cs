using System;
using System.Windows.Forms;
using YodaLib;

namespace YODA
{
    static class Program
    {
        /// <summary>
        /// The program's start: the main window is the companies list. On first start the YODA
        /// base has no tables yet: they are made here.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CConfig.Open(@".\yoda.ini");
            LibSQL_YODA GP = new LibSQL_YODA();
            if (GP.Open(null) == 0 && GP.GetCount("t_societes") < 0) GP.CreateTables();
            GP.Close();
            Application.Run(new ELMERIA.FormCompany());
        }
    }
}
