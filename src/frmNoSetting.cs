/*
 * Edits the receipt-number prefix and serial-digit count in the current setting, saves them, and
 * previews the next number NoHelperRecod would issue.
 */
using Common;
using DataAgent;
using System.Windows.Forms;

namespace Client
{
    public class frmNoSetting : frmDialog
    {
        public frmNoSetting() : base("单号设置")
        {
            var setting = Lasts.Instance.CurrentSetting;
            var txtPrefix = Add("单号前缀", new TextBox { Text = setting.NoPrefix });
            var nudLength = Add("流水号位数", new NumericUpDown { Minimum = 1, Maximum = 9, Value = setting.NoLength });
            var labNext = Add("下一单号", new Label { Text = NoHelperRecod.Instance.CreateNo() });
            AddOK("保存", (s, e) =>
            {
                setting.NoPrefix = txtPrefix.Text;
                setting.NoLength = (int)nudLength.Value;
                Lasts.Instance.Save();
                // Recomputed after Save so the preview follows the new prefix and length.
                labNext.Text = NoHelperRecod.Instance.CreateNo();
            });
        }
    }
}
