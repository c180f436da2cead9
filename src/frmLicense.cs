/*
 * Registration dialog. It shows the machine code read-only and passes the entered code to
 * LicenseHelper.Register.
 */
using Common;
using System.Windows.Forms;

namespace Client
{
    public class frmLicense : frmDialog
    {
        /// <summary>
        /// Lets the opener see whether registration succeeded after the dialog closes.
        /// </summary>
        public bool Success;

        public frmLicense() : base("注册")
        {
            Add("机器码", new TextBox { Text = LicenseHelper.MachineCode, ReadOnly = true });
            var txtCode = Add("注册码", new TextBox());
            AddOK("注册", (s, e) =>
            {
                Success = LicenseHelper.Register(txtCode.Text);
                if (Success)
                {
                    MyAlert.Information("注册成功！");
                    Close();
                }
                else
                {
                    // A rejected code keeps the dialog open.
                    MyAlert.Warring("注册码无效，注册失败。");
                }
            });
        }
    }
}
