/*
 * Shows the wait cursor during long work and sets the default cursor back afterwards.
 */
using System.Windows.Forms;

namespace Common
{
    public class FormHelper
    {
        public static FormHelper Instance = new FormHelper();

        public void ShowProcess() => Cursor.Current = Cursors.WaitCursor;

        public void CloseProcess() => Cursor.Current = Cursors.Default;
    }
}
