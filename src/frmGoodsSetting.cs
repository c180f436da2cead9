/*
 * Grid editor for goods, using the MD5 of each name as its Id.
 */
using Common;
using DataAgent;
using Entity;

namespace Client
{
    public class frmGoodsSetting : frmListSetting<MyGoods>
    {
        public frmGoodsSetting() : base("商品设置", DTGoods.Instance, x => x.To32MD5(), "Name:名称", "Price:单价", "Unit:单位") { }

        /// <summary>
        /// True once the grid has been saved.
        /// </summary>
        public bool IsChange => IsModify;
    }
}
