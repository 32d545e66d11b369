/*
 * Sends comanda rows whose order number or order total differs from the snapshot stored in
 * comanda_nuvem. Next builds one JSON document holding each comanda with its items and payments,
 * recomputing the service value and the total. After a successful send, OnSuccessSend writes a new
 * snapshot, so these comandas are not picked up again until they change. The comandas field is
 * kept between the two calls, so OnSuccessSend depends on the rows loaded by the preceding Next.
 */
using API;
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace ZalviDor
{
    public class senderComandasAbertas : sender
    {
        DataTable comandas;

        public senderComandasAbertas(Token token, Loja loja, Equipamento equipamento, DateTime data) : base("pdv_local", token, loja, equipamento, data, null, "nuvemId", null)
        {
        }

        public override string Method() => "saveComandas";

        protected override Query Next()
        {
            // Plain <> yields NULL when either side is NULL, so the extra IS NULL pairs catch a
            // value appearing or disappearing. A comanda with no order and no snapshot row matches
            // none of the conditions and is skipped. The total column starts as 0.0 and is filled
            // per row below.
            comandas = clsAcessoDados.executar(@"select c.*, p.total_alt_ped, p.servico_vlr_ped, 0.0 as total, cli.nome_cli, cli.cpf_cli, cli.tel_cli, cli.cep_cli, cli.endereco_cli, cli.num_end_cli, cli.bairro_cli, cli.cidade_cli, e.nome_cli as nome_entregador from comanda c left join pedido p on c.num_seq_ped = p.num_seq_ped left join cliente cli on cli.cod_cli = c.cod_cli left join cliente e on e.cod_cli = p.entregador left join comanda_nuvem cn on cn.cmd = c.cod_cmd where c.num_seq_ped <> cn.nsp OR (c.num_seq_ped IS NULL AND cn.nsp IS NOT NULL) OR (c.num_seq_ped IS NOT NULL AND cn.nsp IS NULL) OR p.total_alt_ped <> cn.total OR (p.total_alt_ped IS NULL AND cn.total IS NOT NULL) OR (p.total_alt_ped IS NOT NULL AND cn.total IS NULL) order by c.cod_cmd");
            
            if(comandas.Rows.Count == 0)
            {
                return new Query();
            }

            var ids = util.getColumnDistinct<int>(comandas.Columns["num_seq_ped"]);
            // When no comanda has an order, "(false)" keeps the IN list syntactically valid. Only
            // items with deleta_it = 0 are loaded.
            var itens = clsAcessoDados.executar("select id,num_seq_ped,qtd_it,desc_prod,paga_servico_it,total_alt_it from itens where deleta_it = 0 and num_seq_ped in " + (ids.Count() > 0 ? util.getIDs(ids) : "(false)"));
            var cmds = util.getColumnDistinct<int>(comandas.Columns["cod_cmd"]);
            var pagamentos = clsAcessoDados.executar("select p.id, p.cod_cmd, p.valor, m.desc_moeda from comanda_moeda p inner join moeda m on p.cod_moeda = m.cod_moeda where cod_cmd in " + util.getIDs(cmds));
            var array = new StringBuilder();
            string desc_mesa_comanda;
            foreach (DataRow comanda in comandas.Rows)
            {
                // This filter is lazy and is enumerated only after the null check below. Rows
                // without num_seq_ped therefore never reach Convert.ToInt32.
                var itensPedido = itens.AsEnumerable().Where(i => !util.CellIsNull(i,"num_seq_ped")).Where(i => Convert.ToInt32(i["num_seq_ped"]) == Convert.ToInt32(comanda["num_seq_ped"]));

                // A comanda without an order is sent as its bare row, with no itens or pagamentos.
                if (util.CellIsNull(comanda, "num_seq_ped"))
                {
                    var _comanda = DataTableToJSON.ConvertRow(comanda, null, null, null, null);
                    array.Append(_comanda);
                    array.Append(",");
                    continue;
                }

                var pagamentosPedido = pagamentos.AsEnumerable().Where(i => !util.CellIsNull(i, "cod_cmd")).Where(i => Convert.ToInt32(i["cod_cmd"]) == Convert.ToInt32(comanda["cod_cmd"]));            
                // The service value is Configuracao.porcentagem percent of the items flagged
                // paga_servico_it = 1, rounded to 2 places. For example, flagged items of 30.00
                // and 20.00 at 10 give 5.00, and with a total_alt_ped of 50.00 the total becomes
                // 55.00.
                var servico_vlr_ped = util.Arredondar(itensPedido.Where(i => !util.CellIsNull(i, "paga_servico_it")).Where(i => Convert.ToInt16(i["paga_servico_it"]) == 1).Select(i => Convert.ToDecimal(i["total_alt_it"])).Sum() * (decimal)Configuracao.porcentagem / 100, 2);
                comanda["servico_vlr_ped"] = servico_vlr_ped;
                comanda["total"] = servico_vlr_ped + Convert.ToDecimal(comanda["total_alt_ped"]);
                var itensCopy = DataTableToJSON.copyRows(itens, itensPedido);
                var pagamentosCopy = DataTableToJSON.copyRows(pagamentos, pagamentosPedido);

                var _pedido = DataTableToJSON.ConvertRow(comanda, itensCopy, "itens", pagamentosCopy, "pagamentos");
                array.Append(_pedido);
                array.Append(",");
            }

            // Removes the trailing comma. At least one row was appended, because the empty case
            // already returned.
            array.Length--;
            
            var builder = new StringBuilder();

            // tipo is "Mesa" when mesa_igual_comanda is set and "Comanda" otherwise. The result
            // has the shape {"lojaId":…,"tipo":…,"comandas":[…]}.
            desc_mesa_comanda = Configuracao.mesa_igual_comanda ? "Mesa" : "Comanda";
            builder.Append("{");
            builder.Append("\"lojaId\":");
            builder.Append(loja.id);
            builder.Append(",");
            builder.Append("\"tipo\":");
            builder.Append(util.JSONString(desc_mesa_comanda));
            builder.Append(",");
            builder.Append("\"comandas\":[");
            builder.Append(array);
            builder.Append("]}");
            return new Query(builder.ToString());
        }

        protected override void OnSuccessSend(Query query)
        {
            if(comandas.Rows.Count == 0)
            {
                return;
            }

            var cmds = new StringBuilder();
            cmds.Append("insert into comanda_nuvem (cmd, nsp, total) values ");            

            // The snapshot stores total_alt_ped, not the computed total, because the change query
            // in Next compares cn.total with p.total_alt_ped.
            foreach (DataRow comanda in comandas.Rows)
            {                
                cmds.Append("(");
                cmds.Append(comanda["cod_cmd"]);
                cmds.Append(",");
                cmds.Append(util.CellIsNull(comanda["num_seq_ped"]) ? "null" : comanda["num_seq_ped"]);
                cmds.Append(",");
                cmds.Append(util.CellIsNull(comanda["total_alt_ped"]) ? "null" : BLL.FormataBD.Decimal(Convert.ToDecimal(comanda["total_alt_ped"])));
                cmds.Append("),");
            }

            cmds.Length--; //to remove the last comma

            // An existing snapshot row for the same key is updated in place instead of failing as
            // a duplicate.
            cmds.Append("ON DUPLICATE KEY UPDATE nsp = VALUES(nsp), total = VALUES(total)");

            AcessoBD.clsAcessoDados.executar(cmds.ToString());

            // Releases the rows; the next Next call reloads them from the database.
            comandas = null;
        }
    }
}
