/*
 * Edits the user name in the current setting, saves it through Lasts and closes the dialog once
 * saved.
 */
using Common;
using System.Windows.Forms;

namespace Client
{
    public class frmUserSetting : frmDialog
    {
        public frmUserSetting() : base("用户设置")
        {
            var txtName = Add("用户名", new TextBox { Text = Lasts.Instance.CurrentSetting.UserName });
            AddOK("保存", (s, e) =>
            {
                Lasts.Instance.CurrentSetting.UserName = txtName.Text;
                Lasts.Instance.Save();
                Close();
            });
        }
    }
}
