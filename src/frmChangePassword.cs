/*
 * Password dialog. It checks the MD5 of the old password against the stored hash and saves the new
 * password hashed.
 */
using Common;
using System.Windows.Forms;

namespace Client
{
    public class frmChangePassword : frmDialog
    {
        public frmChangePassword() : base("修改密码")
        {
            var txtOld = Add("原密码", new TextBox { UseSystemPasswordChar = true });
            var txtNew = Add("新密码", new TextBox { UseSystemPasswordChar = true });
            var txtRepeat = Add("重复新密码", new TextBox { UseSystemPasswordChar = true });
            AddOK("确定", (s, e) =>
            {
                var setting = Lasts.Instance.CurrentSetting;
                // With no saved password, the stored side falls back to the hash of an empty
                // string, so a blank old password passes.
                if (txtOld.Text.To32MD5() != (setting.Password ?? "".To32MD5()))
                {
                    // On any failed check the dialog stays open for another try.
                    MyAlert.Warring("原密码不正确。");
                }
                else if (txtNew.Text != txtRepeat.Text)
                {
                    MyAlert.Warring("两次输入的新密码不一致。");
                }
                else
                {
                    setting.Password = txtNew.Text.To32MD5();
                    Lasts.Instance.Save();
                    MyAlert.Information("密码已修改。");
                    Close();
                }
            });
        }
    }
}
