/*
 * Enables visual styles and runs MainForm on an STA thread until the form closes.
 */
using System;
using System.Windows.Forms;

namespace esp_tool
{
    class Program
    {
   
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

    }
}
