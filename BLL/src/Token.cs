/*
 * Holds a token string id, its ttl, its creation time and a user id.
 */
using System;

namespace BLL
{
    public class Token
    {
        public string id { get; set; }
        public int ttl { get; set; }
        public DateTime created { get; set; }
        public int userId { get; set; }
    }
}
