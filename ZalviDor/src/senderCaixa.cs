/*
 * Uploads queued cash-register sessions that have no cloud id yet, holding each one back until its
 * operator client has been sent. On success the head is dropped, and the base writes the returned
 * id into caixas.nuvemIdCaixa for that session.
 */
using AcessoBD;
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalviDor {
    public class senderCaixa : sender {

        private senderCliente senderCliente;

        public senderCaixa(Token token, Loja loja, Equipamento equipamento, DateTime data, senderCliente senderCliente, senderMoeda senderMoeda) : base("Caixas", token, loja, equipamento, data, "caixas", "nuvemIdCaixa", "num_abt_cx" ) {
            this.senderCliente = senderCliente;
        }

        protected override Query Next() {
            if( codigos.Count == 0 ) {
                return new Query();
            }
            caixa caixa = caixaDAO.getCaixa(Convert.ToInt32(codigos[0]));
            // An empty query leaves the code at the head so it is retried later;
            // senderCliente.pendente also queues the operator so that client can be sent first.
            if( senderCliente.pendente(caixa.ObjFunc)) {
                return new Query();
            }
            if( caixa.NuvemId == 0 ) {
                caixa.equipamentoId = equipamento.id;
                return new Query(caixa);
            } else {
                codigos.RemoveAt(0);
                return Next();
            }
        }

        protected override void OnSuccessSend(Query query) {
            codigos.RemoveAt(0);
        }

        public bool pendente(caixa caixa) {
            if( caixa == null ) {
                return false;
            }
            return pendente(new List<caixa>() { caixa });
        }

        /// <summary>
        /// Only sessions without a cloud id are queued, and true means at least one was.
        /// </summary>
        public bool pendente(List<caixa> list) {
            var pendentes = list.Where((f) => f.NuvemId == 0).ToList();
            if( pendentes.Count > 0 ) {
                codigos.AddRange( pendentes.Select( (f) => f.Num_abt_cx ) );
                return true;
            }
            return false;
        }
    }
}
