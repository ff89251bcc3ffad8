/*
 * Turns on visual styles, then runs MainForm's message loop until that window closes.
 */
namespace Fenvato.SpeedList
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Starts SpeedList.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
