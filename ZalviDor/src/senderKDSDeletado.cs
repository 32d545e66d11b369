/*
 * Reports deletions of kds rows that were already sent (enviado = 1), have data_deletado set and
 * have not been reported yet. A row is reported only after senderKDS has marked it as sent. Next
 * sends one entry per id, and OnSuccessSend sets enviado_deletado = 1 on those ids, so they are
 * not sent again.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using BLL;
using CustomControls;
using System;
using AcessoBD;
using System.Data;

namespace ZalviDor
{
    public class senderKDSDeletado : sender
    {
        public List<int> sendingIds;

        public senderKDSDeletado(Token token, Loja loja, Equipamento equipamento, DateTime data) : base("Kds", token, loja, equipamento, data, null, "nuvemId", null)
        {
        }

        public override string Method() => "itensDeletados";

        protected override Query Next()
        {
            var kds = clsAcessoDados.executar(@"select * from kds where enviado = 1 and data_deletado is not null and enviado_deletado is null");

            if (kds.Rows.Count == 0)
            {
                return new Query();
            }

            sendingIds = util.getColumnDistinct<int>(kds.Columns["id"]);

            // Each id maps to an object holding the id and value true, so every selected row adds
            // one entry under itens.
            var dic = kds.AsEnumerable().Select((row) => new {id = (int)row["id"], value = true}).ToDictionary(i => i.id);

            var sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"lojaId\":");
            sb.Append(loja.id);
            sb.Append(",");
            sb.Append("\"itens\":");
            sb.Append(util.JSONserialize(dic));
            sb.Append("}");

            // MaxId is the highest id being reported in this send.
            return new Query(sb.ToString(), sendingIds.Max());
        }

        protected override void OnSuccessSend(Query query)
        {
            clsAcessoDados.executar("UPDATE kds SET enviado_deletado = 1 WHERE id IN " + util.getIDs(sendingIds));
        }
    }
}
