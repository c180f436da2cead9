/*
 * Store for the goods list, through one shared instance.
 */
using Entity;

namespace DataAgent
{
    public class DTGoods : DTBase<MyGoods>
    {
        public static DTGoods Instance = new DTGoods();

        private DTGoods() : base(db => db.Goods) { }
    }
}
