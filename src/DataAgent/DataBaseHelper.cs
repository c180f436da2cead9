/*
 * Keeps the whole database in one XML file, and every read reloads it. Change loads the file,
 * applies a mutation, saves, then returns the mutation's result. Edits made to a loaded copy
 * outside Change are not kept.
 */
using Common;
using Entity;
using System;
using System.IO;

namespace DataAgent
{
    public class DataBaseHelper
    {
        public static readonly string DbFile = Path.Combine(MyGlobal.DataDir, "database.xml");

        public static MyDatabase Load() => DbFile.LoadXml<MyDatabase>();

        public static T Change<T>(Func<MyDatabase, T> change)
        {
            var db = Load();
            var result = change(db);
            DbFile.SaveXml(db);
            return result;
        }

        public void SaveRecord(MyPrintRecord record, out string realNo)
        {
            realNo = Change(db =>
            {
                // A number already used by another record is replaced. The new number reaches the
                // caller through realNo and through the changed record.No.
                if (db.Records.Exists(x => x.No == record.No && x.Id != record.Id))
                    record.No = NoHelperRecod.Instance.CreateNo();
                int i = db.Records.FindIndex(x => x.Id == record.Id);
                if (i < 0)
                    db.Records.Add(record);
                else
                    db.Records[i] = record;
                return record.No;
            });
        }

        /// <summary>
        /// Backup writes a full copy. Restore overwrites the database with the loaded copy; a
        /// missing restore file yields an empty database.
        /// </summary>
        public void Backup(string path) => path.SaveXml(Load());

        public void Restore(string path) => DbFile.SaveXml(path.LoadXml<MyDatabase>());

        public void Initalize() => DbFile.SaveXml(new MyDatabase());
    }
}
