/*
 * Shows the main window's font as an XML string and lets a FontDialog replace that font on the
 * main window directly.
 */
using Common;
using System.Windows.Forms;

namespace Client
{
    public class frmSystemSetting : frmDialog
    {
        public frmSystemSetting() : base("系统设置")
        {
            var labFont = Add("字体", new Label { Text = frmMain.Instance.Font.ToXmlString() });
            AddOK("选择字体", (s, e) =>
            {
                using (var dlg = new FontDialog { Font = frmMain.Instance.Font })
                {
                    // Only an OK choice touches frmMain; cancelling leaves both the window and the
                    // label unchanged.
                    if (dlg.ShowDialog() == DialogResult.OK)
                        labFont.Text = (frmMain.Instance.Font = dlg.Font).ToXmlString();
                }
            });
        }
    }
}
