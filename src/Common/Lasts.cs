/*
 * Holds the application settings, read from setting.xml in the data folder on first access. After
 * that the object is cached, all reads and edits share it, and Save writes it back.
 */
using Entity;
using System.IO;

namespace Common
{
    public class Lasts
    {
        public static Lasts Instance = new Lasts();
        private static readonly string file = Path.Combine(MyGlobal.DataDir, "setting.xml");
        private MySetting current;

        public MySetting CurrentSetting => current ?? (current = file.LoadXml<MySetting>());

        /// <summary>
        /// Replaces the last-session settings and saves everything at once.
        /// </summary>
        public void Save(MyLastSetting last)
        {
            CurrentSetting.Last = last;
            Save();
        }

        public void Save() => file.SaveXml(CurrentSetting);
    }
}
