/*
 * Sends the address of each queued client, using the client's cloud id as the parent. Because
 * IgnoreErrors is true, failures never reach the caller: the code is dropped either way, and a
 * not-found reply clears the stored address id.
 */
using AcessoBD;
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace ZalviDor {
    public class senderClienteEndereco : sender {

        public senderClienteEndereco(Token token, Loja loja, DateTime data) : base("Parceiro_endereco", token, loja, null, data) {
        }

        public override bool IgnoreErrors() {
            return true;
        }

        protected override Query Next() {
            if( codigos.Count == 0 ) {
                return new Query();
            }
            cliente c = clienteDAO.retornaCliente(codigos[0]);
            // A stored address id of 0 is sent as null.
            return new Query(new endereco() {
                NuvemId = c.NuvemIdEndereco == 0 ? null : c.NuvemIdEndereco.ToString(),
                ParceiroId = c.NuvemId,
                Endereco_cli = c.Endereco_cli,
                Num_end_cli = c.Num_end_cli,
                Bairro_cli = c.Bairro_cli,
                Cidade_cli = c.Cidade_cli,
                Estado_cli = c.Estado_cli,
                Cep_cli = c.Cep_cli,
                Cod_municipio_cli = c.Cod_municipio_cli,
                Comp_cli = c.Comp_cli
            });
        }

        protected override void OnSuccessSend(Query query) {
            endereco r = (endereco)query.Model;
            // senderCliente compares this dataUpload stamp against the change date, so a client
            // stops counting as changed only after its address has been sent.
            clsAcessoDados.executar($"update cliente set dataUpload = now(), nuvemIdEndereco = {query.NuvemId} where nuvemIdCliente = {r.ParceiroId}");
            // Removes every copy of the head code, since the same client can be queued more than
            // once. The lambda sees the original head because the field is reassigned only after
            // ToList.
            codigos = codigos.Where((c) => c != codigos[0]).ToList();
        }

        protected override void OnErrorSend(Query query, Exception ex) {
            endereco r = (endereco)query.Model;
            codigos = codigos.Where((c) => c != codigos[0]).ToList();
            if( util.HTTPStatusCode(ex) == HttpStatusCode.NotFound ) {
                // With the id cleared, the next send of this client's address goes out with a null
                // id.
                clsAcessoDados.executar($"update cliente set nuvemIdEndereco = null where nuvemIdCliente = {r.ParceiroId}");
            }
        }

        public bool pendente(cliente cliente) {
            if( cliente == null ) {
                return false;
            }
            return pendente(new List<cliente>() { cliente });
        }

        public bool pendente(List<cliente> list) {
            codigos.AddRange(list.Select((f) => f.Cod_cli.ToString()));
            // Always returns true, unlike the other senders' pendente methods.
            return true;
        }
    }
}
