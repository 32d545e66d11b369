/*
 * Sends the closing of cash sessions that are closed, already have a cloud id and are not yet
 * flagged as closed in the cloud, lowest number first. The counted amounts are attached, and the
 * session waits while any of their currencies lacks a cloud id. Success sets nuvemFechado, so the
 * next call moves on.
 */
using AcessoBD;
using BLL;
using System;
using System.Linq;

namespace ZalviDor {
    public class senderCaixaFechado : sender {

        private senderMoeda senderMoeda;

        public senderCaixaFechado(Token token, Loja loja, Equipamento equipamento, DateTime data, senderMoeda senderMoeda) : base("Caixas", token, loja, equipamento, data) {
            this.senderMoeda = senderMoeda;
        }

        protected override Query Next() {
            // MAX without GROUP BY always returns one row, so Rows[0] exists even when no session
            // qualifies; that row's columns are then null, which the check below catches.
            var rs = clsAcessoDados.executar("select c.*, cli.*, IFNULL(MAX(m.cod_mov), 0) as ultimo_mov from caixas c left join cliente cli on c.cod_func = cli.cod_cli left join movimento m on c.num_abt_cx = m.num_abt_cx where c.num_abt_cx = (select min(num_abt_cx) from caixas t where t.stt_cx > 0 and t.nuvemIdCaixa > 0 and t.nuvemFechado = 0)");
            caixa caixa = caixa.retornaCaixa(rs.Rows[0]);
            if ( string.IsNullOrEmpty(caixa.Num_abt_cx)) {
                return new Query();
            }
            caixa.ObjValoresInformados = caixaDAO.caixaDiferenca("(" + caixa.Num_abt_cx + ")");
            if( senderMoeda.pendente(caixa.ObjValoresInformados.Select( vi => vi.ObjMoeda).ToList()) ) {
                return new Query();
            }
            caixa.nuvem_ultimo_mov = Convert.ToInt32( rs.Rows[0]["ultimo_mov"] );
            caixa.equipamentoId = equipamento.id;
            return new Query(caixa);
        }

        protected override void OnSuccessSend(Query query) {
            clsAcessoDados.executar("update caixas set nuvemFechado = 1 where num_abt_cx = " + query.MaxId);
        }
    }
}
