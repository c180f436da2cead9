/*
 * Reads saved receipts newest first and deletes them by Id.
 */
using Entity;
using System.Collections.Generic;
using System.Linq;

namespace DataAgent
{
    public class DTPrintRecord
    {
        public static DTPrintRecord Instance = new DTPrintRecord();

        public List<MyPrintRecord> GetList(MyPrintRecordFilter filter) => DataBaseHelper.Load().Records.OrderByDescending(x => x.DateTime).ToList();

        /// <summary>
        /// Returns true only if a record with that Id existed; the file is rewritten either way.
        /// </summary>
        public bool Delete(string id) => DataBaseHelper.Change(db => db.Records.RemoveAll(x => x.Id == id) > 0);
    }
}
