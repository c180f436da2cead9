/*
 * Read-only help window showing Help/<key>.txt from the program folder, for example wen_ti.txt for
 * MyHelpKey.wen_ti. The file must exist.
 */
using Common;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Client
{
    public class frmCommon : Form
    {
        public frmCommon(MyHelpKey key)
        {
            ClientSize = new Size(480, 320);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", key + ".txt")) });
        }
    }
}
