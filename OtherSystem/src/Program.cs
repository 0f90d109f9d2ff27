using System;
using System.Windows.Forms;

namespace OtherSystem
{
    static class Program
    {
        /// <summary>
        /// Backs up the database file named by the first argument; the program ends when the form closes.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new BackupForm(args[0]));
        }
    }
}
