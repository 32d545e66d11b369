/*
 * Uploads queued currencies that have no cloud id yet and skips codes already sent; the base
 * writes the returned id into moeda.nuvemId, keyed by cod_moeda. Other senders queue currencies
 * through pendente and wait while it returns true.
 */
using AcessoBD;
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalviDor {
    public class senderMoeda : sender {

        public senderMoeda(Token token, Loja loja, DateTime data) : base("Moedas", token, loja, null, data, "moeda", "nuvemId", "cod_moeda") {
        }

        protected override Query Next() {
            if ( codigos.Count == 0 ) {
                return new Query();
            }
            moeda moeda = moedaDAO.retornaMoeda(codigos[0]);
            if( moeda.NuvemId == 0 ) {
                return new Query(moeda);
            } else {
                // The currency is already in the cloud, so it is dropped and the next code is
                // tried; one call can skip several codes.
                codigos.RemoveAt(0);
                return Next();
            }
        }

        protected override void OnSuccessSend(Query query) {
            codigos.RemoveAt(0);
        }

        public bool pendente(moeda moeda) {
            if( moeda == null ) {
                return false;
            }
            return pendente(new List<moeda>() { moeda });
        }

        public bool pendente(List<moeda> list) {
            var pendentes = list.Where((f) => f.NuvemId == 0).ToList();
            if( pendentes.Count > 0 ) {
                codigos.AddRange( pendentes.Select( (f) => f.Cod_moeda.ToString() ) );
                return true;
            }
            return false;
        }
    }
}
