using System.Collections.Generic;
using AcessoBD;
using BLL;
using CustomControls;

namespace Tests.CTRL
{
    /// <summary>
    /// The view a controller talks to, answering as a cashier would: confirms, and authorizes as
    /// the seeded administrator. The messages shown are kept.
    /// </summary>
    public class Observador : iObservador
    {
        public readonly List<string> mensagens = new List<string>();
        public void atualizar() { }
        public bool confirma(string titulo, string mensagem) { return true; }
        public void mensagem(string titulo, string mensagem, bool erro) { mensagens.Add(mensagem); }
        public string texto(string titulo, bool permiteVazio = true) { return "teste"; }
        public cliente privilegio() { return clienteDAO.retornaCliente("3"); }
    }
}
