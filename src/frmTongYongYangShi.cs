/*
 * Plain Form subclass that only adds a public IsLoad flag.
 */
using System.Windows.Forms;

namespace Client
{
    public class frmTongYongYangShi : Form
    {
        public bool IsLoad;
    }
}
