/*
 * Grid editor for classes, using each name itself as the Id.
 */
using DataAgent;
using Entity;

namespace Client
{
    public class frmClassSetting : frmListSetting<MyClass>
    {
        public frmClassSetting() : base("班级设置", DTClass.Instance, x => x, "Name:班级") { }
    }
}
