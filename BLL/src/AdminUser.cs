/*
 * Plain data holder for one administrator account. It carries identification fields, on/off flags
 * for several optional features, a message string and a nested local configuration. It has no
 * logic, and the parameterless constructor leaves every member at its default.
 */
using System;

namespace BLL
{
    public class AdminUser
    {
        public int id {get;set;}
        public String role {get;set;}
        public int pallas_code {get;set;}
        public String cnpj {get;set;}
        public String name {get;set;}
        public String signature_sat {get;set;}
        public int smartphone_number {get;set;}
        public Boolean ifood {get;set;}
        public Boolean cardapio_digital {get;set;}
        public Boolean nuvem {get;set;}
        public Boolean kds {get;set;}
        public Boolean tef { get; set; }
        public Boolean chatbot { get; set; }
        public String message_pdv { get; set; }
        public Pallas_local_config pallas_local_config { get; set; }

        public AdminUser()
        {

        }
    }
}
