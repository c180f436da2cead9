/*
 * Generic store for one list in the XML database. The constructor's selector picks the list. Each
 * read loads a fresh copy from disk, and each write goes through DataBaseHelper.Change.
 */
using Entity;
using System;
using System.Collections.Generic;

namespace DataAgent
{
    public class DTBase<T> where T : MyBase
    {
        private readonly Func<MyDatabase, List<T>> table;

        protected DTBase(Func<MyDatabase, List<T>> table)
        {
            this.table = table;
        }

        public List<T> GetList() => table(DataBaseHelper.Load());

        public void Save(T m) => DataBaseHelper.Change(db =>
        {
            var list = table(db);
            // Upsert by Id: an unknown Id is appended, a known one is replaced in place.
            int i = list.FindIndex(x => x.Id == m.Id);
            if (i < 0)
                list.Add(m);
            else
                list[i] = m;
            return i;
        });

        public void SaveAll(List<T> all) => DataBaseHelper.Change(db =>
        {
            // Replaces the whole stored list with the given items.
            table(db).Clear();
            table(db).AddRange(all);
            return all;
        });
    }
}
