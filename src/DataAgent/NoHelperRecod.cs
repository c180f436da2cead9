/*
 * Builds receipt numbers from the prefix, today's yyyyMMdd and a zero-padded counter one above
 * today's highest.
 */
using Common;
using System;
using System.Linq;

namespace DataAgent
{
    public class NoHelperRecod
    {
        public static NoHelperRecod Instance = new NoHelperRecod();

        public string CreateNo()
        {
            var setting = Lasts.Instance.CurrentSetting;
            var head = setting.NoPrefix + DateTime.Now.ToString("yyyyMMdd");
            // A suffix that is not numeric counts as 0. With NoLength 3 and suffixes 001 and 007
            // the next is 008; with none it is 001.
            var max = DataBaseHelper.Load().Records.Where(x => x.No?.StartsWith(head) == true)
                .Select(x => x.No.Substring(head.Length).ToDecimal(0)).DefaultIfEmpty().Max();
            return head + (max + 1).ToString(new string('0', setting.NoLength));
        }
    }
}
