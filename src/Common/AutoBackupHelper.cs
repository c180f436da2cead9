/*
 * Keeps a once-a-day database backup. ShowSetting lets the user switch the AutoBackup flag and
 * saves it. Backup, called at startup, writes a dated copy into the backup folder when that flag
 * is on.
 */
using DataAgent;
using System;
using System.IO;
using System.Windows.Forms;

namespace Common
{
    public class AutoBackupHelper
    {
        public static AutoBackupHelper Instance = new AutoBackupHelper();

        public void ShowSetting()
        {
            var setting = Lasts.Instance.CurrentSetting;
            var answer = MessageBox.Show($"开启后，每天第一次启动时把数据库备份到：{Environment.NewLine}{MyGlobal.BackupDir}{Environment.NewLine}当前：{(setting.AutoBackup ? "开启" : "关闭")}。是否开启自动备份？",
                "自动备份设置", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Cancel leaves the stored flag as it was; Yes turns it on and No turns it off.
            if (answer == DialogResult.Cancel)
                return;
            setting.AutoBackup = answer == DialogResult.Yes;
            Lasts.Instance.Save();
        }

        public void Backup()
        {
            var file = Path.Combine(MyGlobal.BackupDir, $"auto{DateTime.Now:yyyyMMdd}.bak");
            // The file name carries the day, so a second start on the same day finds the file and
            // skips the backup.
            if (!Lasts.Instance.CurrentSetting.AutoBackup || File.Exists(file))
                return;
            Directory.CreateDirectory(MyGlobal.BackupDir);
            new DataBaseHelper().Backup(file);
        }
    }
}
