/*
 * Enables visual styles and the GDI text rendering default, then runs FormMain as the main form
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace PELDATO
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
