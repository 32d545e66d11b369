/*
 * Data holder for one computer record: an id, active and server flags, a name and two keys.
 */
using System;

namespace BLL
{
    public class Computer
    {
        public int id {get;set;}
        public Boolean active {get;set;}
        public Boolean server {get;set;}
        public string name {get;set;}
        public string key {get;set;}
        public string key_pallas {get;set;}

        public Computer()
        {

        }
    }
}
