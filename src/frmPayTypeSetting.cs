/*
 * Payment-method list dialog that keys each entry by its own name and re-exposes IsModify as
 * IsModified.
 */
using DataAgent;
using Entity;

namespace Client
{
    public class frmPayTypeSetting : frmListSetting<MyPayType>
    {
        public frmPayTypeSetting() : base("付款方式设置", DTPayType.Instance, x => x, "Name:付款方式") { }

        public bool IsModified => IsModify;
    }
}
