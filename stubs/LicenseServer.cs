// Stand-in for the licence server, which can't be reached here: it refuses every registration.
namespace Common
{
    public static class LicenseServer
    {
        public static bool Register(string machineCode, string regCode) => false;
    }
}
