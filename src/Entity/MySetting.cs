/*
 * Application settings saved in setting.xml. The defaults here apply when the file is missing.
 */
namespace Entity
{
    public class MySetting
    {
        public MyLastSetting Last { get; set; } = new MyLastSetting();
        public string UserName { get; set; }
        /// <summary>
        /// Holds the MD5 hex string written by the password dialog.
        /// </summary>
        public string Password { get; set; }
        public string NoPrefix { get; set; } = "SK";
        public int NoLength { get; set; } = 3;
        public bool AutoBackup { get; set; }
        public string UpdateUrl { get; set; } = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "update", "version.txt");
        public string RegCode { get; set; }
    }
}
