/*
 * Store for payment types; Get returns the same full list as GetList.
 */
using Entity;
using System.Collections.Generic;

namespace DataAgent
{
    public class DTPayType : DTBase<MyPayType>
    {
        public static DTPayType Instance = new DTPayType();

        private DTPayType() : base(db => db.PayTypes) { }

        public List<MyPayType> Get() => GetList();
    }
}
