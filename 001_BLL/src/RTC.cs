using System.Collections.Generic;
using RTC_DataService;
using RTC_DTO.RTC;
using RTC_DTO;
using RestSharp;
using DTO.Models.Roster_Admin.DTO;
using Newtonsoft.Json;
using System.Web.Security;
using System.Web.Hosting;
using RTC_DTO.Admin;
using System.Web;
using System.Net.Mail;

namespace BLL
{
    public partial class RTC
    {
        /// <summary>
        /// Static, so every RTC instance in the application domain shares this list; null until
        /// assigned.
        /// </summary>
        private static List<RTC_CST> RTC_CSTs { get; set; }
    }
}
