/*
 * Builds a machine code and stores a registration code only after LicenseServer.Register accepts
 * it for that machine code.
 */
using System;

namespace Common
{
    public static class LicenseHelper
    {
        /// <summary>
        /// Takes the first 16 hex characters of the machine name's MD5, upper-cased.
        /// </summary>
        public static string MachineCode => Environment.MachineName.To32MD5().Substring(0, 16).ToUpper();

        public static bool HasRegCode() => Lasts.Instance.CurrentSetting.RegCode.HasValue();

        public static bool Register(string regCode)
        {
            if (!LicenseServer.Register(MachineCode, regCode))
                return false;
            Lasts.Instance.CurrentSetting.RegCode = regCode;
            Lasts.Instance.Save();
            return true;
        }
    }
}
