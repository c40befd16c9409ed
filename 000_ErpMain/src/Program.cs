using System;
using System.Windows.Forms;

namespace ErpMain
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
            return 0;
        }
    }
}
