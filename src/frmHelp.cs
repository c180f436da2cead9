using System.Reflection;

namespace Client
{
    public static class frmHelp
    {
        public const string AppName = "收款收据";
        public const string AppCopyright = "Copyright © 2026";
        public static string AppVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
    }
}
