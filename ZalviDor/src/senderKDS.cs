/*
 * Sends kds rows not yet marked enviado, together with their orders. Next loads each distinct
 * order once: from its comanda when the order has no movimento, and from the movimento otherwise.
 * It keeps only the items whose ids are among the pending kds ids and serializes order headers and
 * item details as dictionaries keyed by id. After a successful send, OnSuccessSend sets enviado =
 * 1 on every id in sendingIds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using API;
using AcessoBD;
using BLL;
using CustomControls;

namespace ZalviDor
{
    public class senderKDS : sender
    {
        /// <summary>
        /// Holds the ids selected by the last Next call. OnSuccessSend marks exactly these ids, and
        /// their maximum becomes the query's MaxId.
        /// </summary>
        public List<int> sendingIds;

        public senderKDS(Token token, Loja loja, Equipamento equipamento, DateTime data) : base("Kds", token, loja, equipamento, data, null, "nuvemId", null)
        {

        }

        public override string Method() => "itensNovos";

        protected override Query Next()
        {
            var kds = clsAcessoDados.executar(@"select k.id, k.num_seq_ped as nsp, k.data_envio, m.cod_mov as mov from kds k left join movimento m on k.num_seq_ped = m.num_seq_ped where k.enviado is null");

            if (kds.Rows.Count == 0)
            {
                return new Query();
            }

            sendingIds = util.getColumnDistinct<int>(kds.Columns["id"]);

            var pedidos = new List<pedido>();
            var comandas = new List<pedido>();
            var items = new List<item>();

            foreach (DataRow row in kds.Rows)
            {
                var nsp = (int)row["nsp"];

                // Each order is loaded once, even when several kds rows share its nsp.
                if (!pedidos.Any(p => p.Num_seq_ped == nsp))
                {
                    pedido pedido = null;
                    // When no comanda is found, the order is skipped, but its kds ids remain in
                    // sendingIds.
                    if (util.CellIsNull(row["mov"]))
                    {
                        var _comanda = pdvDAO.retornaComandaNSP(row["nsp"].ToString());

                        if (_comanda == null)
                        {
                            continue;
                        }

                        pedido = _comanda.ObjPedido;
                        pedido.Identificador_ped = _comanda.Identificador_cmd;
                    }
                    else
                    {
                        pedido = caixaDAO.getMovimento(2, row["mov"]).ObjPedido;
                    }

                    pedidos.Add(pedido);

                    // Items are matched by comparing the item Id with the kds ids.
                    var newItems = pedido.getItensAll().Where(i => sendingIds.Contains(i.Id)).ToList();

                    items.AddRange(newItems);

                    // Only orders with at least one new item of atendimento 1 get a header in
                    // pedidos. Items of other orders are still sent in itens.
                    if (newItems.Any(i => i.Atendimento == 1))
                    {
                        comandas.Add(pedido);
                    }
                }
            }

            var codigos = items.Select(i => i.Cod_prod).Distinct().ToList();
            var produtos = produtoDAO.retornaProdutos(util.getIDs(codigos));

            // When imprime_codigo_atendimento is on and the counter is above 0, identificador is
            // "N° " plus the counter, so counter 12 gives "N° 12"; otherwise it is the helper's
            // title. vendedor comes from the order's first item, which always exists because an
            // order is added to comandas only after one of its items matched.
            var pedidosDic = comandas.Select(p => new {
                id = p.Num_seq_ped,
                identificador = Configuracao.imprime_codigo_atendimento && p.Contador_ped > 0 ? "N° " + p.Contador_ped.ToString() : pdvHelper.getTituloPedido(p),
                username = p.Identificador_ped,
                mesa_cmd = p.Cmd_ped,
                status = pdvHelper.getTituloComanda(p),
                sequencia = p.Contador_ped,
                dt_hr = DateTime.Now.ToUniversalTime(),
                vendedor = items.Find(i => i.Num_seq_ped == p.Num_seq_ped).Vendedor_nome
            }).ToDictionary(p => p.id);



            // grupo_logico is the product's group id only when the product is found and its
            // NuvemId is above 0; otherwise it is 0. Dates are sent in UTC.
            var itensDic = items.Select(i => new {
                id = i.Id,
                num_seq_ped = i.Num_seq_ped,
                atendimento = i.Atendimento,
                grupo_logico = produtos.FirstOrDefault(p => p.Cod_prod == i.Cod_prod) is produto _p && _p.NuvemId > 0 ? _p.ObjGrupo.Id : 0,
                adicional = i.Adicional,
                vinculado_add_it = i.Vinculado_add_it,
                qtd = i.Qtd_it,
                descricao = i.Desc_prod,
                dtHrEnvio = i.Dt_hr_it.ToUniversalTime()
            }).ToDictionary(i => i.id);

            var sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"lojaId\":");
            sb.Append(loja.id);
            sb.Append(",");
            sb.Append("\"pedidos\":");
            sb.Append(util.JSONserialize(pedidosDic));
            sb.Append(",");
            sb.Append("\"itens\":");
            sb.Append(util.JSONserialize(itensDic));
            sb.Append("}");

            return new Query(sb.ToString(), sendingIds.Max());
        }

        protected override void OnSuccessSend(Query query)
        {
            // Runs only after a successful send. A failed send leaves the rows with enviado null,
            // so the next Next selects them again.
            clsAcessoDados.executar("UPDATE kds SET enviado = 1 WHERE id IN " + util.getIDs(sendingIds));
        }
    }
}
