/*
 * Uploads clients that have no cloud id or were changed after their last upload, then queues each
 * sent client on the address sender. The base writes the returned id into cliente.nuvemIdCliente,
 * keyed by cod_cli.
 */
using AcessoBD;
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalviDor {
    public class senderCliente : sender {

        private senderClienteEndereco senderClienteEndereco;

        public senderCliente(Token token, Loja loja, DateTime data, senderClienteEndereco senderClienteEndereco) : base("Parceiros", token, loja, null, data, "cliente", "nuvemIdCliente", "cod_cli") {
            this.senderClienteEndereco = senderClienteEndereco;
        }

        protected override Query Next() {
            if( codigos.Count == 0 ) {
                return new Query();
            }
            cliente cliente = clienteDAO.retornaCliente(codigos[0]);
            if( cliente.NuvemId == 0 || cliente.Dt_alteracao_cli > cliente.DataUpload) {
                return new Query(cliente);
            } else {
                codigos.RemoveAt(0);
                return Next();
            }
        }

        protected override void OnSuccessSend(Query query) {
            cliente c = (cliente)query.Model;
            senderClienteEndereco.pendente(c);
            codigos.RemoveAt(0);
        }

        public bool pendente(cliente cliente) {
            if( cliente == null ) {
                return false;
            }
            return pendente(new List<cliente>() { cliente });
        }

        public bool pendente(List<cliente> list) {
            // Every client is queued, even those already in the cloud, so changed records are sent
            // again; only a client without a cloud id makes the caller wait.
            codigos.AddRange( list.Select( (f) => f.Cod_cli.ToString() ) );
            return list.Where((f) => f.NuvemId == 0).Count() > 0;
        }

        public void carregaPendentes() {
            // Replaces the queue with clients already in the cloud whose change date is later than
            // dataUpload, or who were never uploaded.
            codigos = clsAcessoDados.executar("select cod_cli from cliente where (dt_alteracao_cli > dataUpload or dataUpload is null) and nuvemIdCliente > 0").AsEnumerable().Select((r) => r[0].ToString()).ToList();
        }
    }
}
