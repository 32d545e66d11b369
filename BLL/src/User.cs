/*
 * Holds a user's username, email, id and timestamps, plus the list of Loja records linked to it.
 */
using System;
using System.Collections.Generic;

namespace BLL
{
    public class User
    {
        public string username { get; set; }

        public string email { get; set; }

        public int id { get; set; }

        public DateTime createdAt { get; set; }

        public DateTime updatedAt { get; set; }

        public List<Loja> lojas { get; set; }
    }
}
