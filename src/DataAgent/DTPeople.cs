/*
 * Store for people; Get returns the same full list as GetList.
 */
using Entity;
using System.Collections.Generic;

namespace DataAgent
{
    public class DTPeople : DTBase<MyPeople>
    {
        public static DTPeople Instance = new DTPeople();

        private DTPeople() : base(db => db.People) { }

        public List<MyPeople> Get() => GetList();
    }
}
