/*
 * Grid editor for students, using each name itself as the Id.
 */
using Common;
using DataAgent;
using Entity;

namespace Client
{
    public class frmKinderSetting : frmListSetting<MyKinder>
    {
        public frmKinderSetting(string classId) : base("学生设置", DTKinder.Instance, x => x, "Name:姓名", "ClassId:班级")
        {
            // A blank ClassId takes the class given to the constructor.
            fill = m => m.ClassId = m.ClassId.HasValue() ? m.ClassId : classId;
        }
    }
}
