/*
 * Folder paths under the program's base directory where the database, settings and backups are
 * kept.
 */
using System;
using System.IO;

namespace Common
{
    public static class MyGlobal
    {
        public static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        public static readonly string BackupDir = Path.Combine(DataDir, "Backup");
        public const string DATABASE_BACKUP = "database.bak";
    }
}
