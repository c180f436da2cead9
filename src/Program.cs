/*
 * Starts the app: runs the daily backup, builds the main window, restores the saved font, then
 * runs the message loop.
 */
using Common;
using System;
using System.Windows.Forms;

namespace Client
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            AutoBackupHelper.Instance.Backup();
            var main = new frmMain();
            var font = Lasts.Instance.CurrentSetting.Last.Font;
            // Skipped when no font has been saved.
            if (font.HasValue())
                main.Font = font.ToFont();
            Application.Run(main);
        }
    }
}
