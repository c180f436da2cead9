/*
 * Store for students, with an extra lookup filtered by class.
 */
using Entity;
using System.Collections.Generic;

namespace DataAgent
{
    public class DTKinder : DTBase<MyKinder>
    {
        public static DTKinder Instance = new DTKinder();

        private DTKinder() : base(db => db.Kinders) { }

        /// <summary>
        /// A null classId returns every student.
        /// </summary>
        public List<MyKinder> GetList(string classId) => GetList().FindAll(x => classId == null || x.ClassId == classId);
    }
}
