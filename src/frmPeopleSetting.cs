/*
 * People list dialog whose entries are keyed by To32MD5 of the name.
 */
using Common;
using DataAgent;
using Entity;

namespace Client
{
    public class frmPeopleSetting : frmListSetting<MyPeople>
    {
        public frmPeopleSetting() : base("人员设置", DTPeople.Instance, x => x.To32MD5(), "Name:姓名") { }
    }
}
