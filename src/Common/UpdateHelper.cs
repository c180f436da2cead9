/*
 * Checks for a newer version. It downloads the text at UpdateUrl, compares the listed version with
 * the running assembly's version and reports the result. Any failure is shown as a warning and
 * counts as no update.
 */
using Client;
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace Common
{
    public static class UpdateHelper
    {
        public static bool Update()
        {
            try
            {
                var answer = new WebClient { Encoding = Encoding.UTF8 }.DownloadString(Lasts.Instance.CurrentSetting.UpdateUrl);
                // The last line that is not empty and does not start with "#" wins: "# list",
                // "1.2.0", "1.3.0", "" gives 1.3.0.
                var latest = new Version(answer.Split('\n').Select(x => x.Trim()).Last(x => x.HasValue() && !x.StartsWith("#")));
                var isNewer = latest > new Version(frmHelp.AppVersion);
                MyAlert.Information(isNewer ? $"发现新版本 v{latest}，请到官网下载。" : "当前已是最新版本。");
                return isNewer;
            }
            catch (Exception ex)
            {
                MyAlert.Warring("检测更新失败：" + ex.Message);
                return false;
            }
        }
    }
}
