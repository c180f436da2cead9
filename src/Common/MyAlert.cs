/*
 * Message box shortcuts with fixed captions and icons. Confirm returns OK or Cancel, so callers
 * can branch on the answer.
 */
using System.Windows.Forms;

namespace Common
{
    public static class MyAlert
    {
        public static void Warring(string msg) => MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        public static void Information(string msg) => MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        public static DialogResult Confirm(string msg) => MessageBox.Show(msg, "确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
    }
}
