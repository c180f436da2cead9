using System.Windows.Forms;

namespace Client
{
    public class frmAbout : frmDialog
    {
        public frmAbout() : base("关于")
        {
            Add("", new Label { Text = $"{frmHelp.AppName}\nv{frmHelp.AppVersion}\n{frmHelp.AppCopyright}", Height = 60 });
            AddOK("确定", (s, e) => Close());
        }
    }
}
