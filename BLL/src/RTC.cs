using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace BLL
{
    public partial class RTC
    {
        /// <summary>
        /// Static, so every RTC instance in the application domain shares this list; null until
        /// assigned.
        /// </summary>
        private static List<RTC_CST> RTC_CSTs { get; set; }

        /// <summary>
        /// Loads the CST table from RTC.json beside the program on first use.
        /// </summary>
        private static List<RTC_CST> getRTC_CSTs()
        {
            if (RTC_CSTs == null)
                RTC_CSTs = JsonConvert.DeserializeObject<List<RTC_CST>>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RTC.json")));
            return RTC_CSTs;
        }
    }
}
