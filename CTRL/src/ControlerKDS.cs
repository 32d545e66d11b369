/*
 * Records and retracts kitchen display production rows in the kds table for the individual items
 * under each controller item. Adding inserts id and sequence pairs in one multi-row statement,
 * skipping the configured delivery and couvert product codes. Deleting stamps data_deletado
 * instead of removing rows. Both return without touching the database for an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AcessoBD;
using BLL;
using CustomControls;

namespace CTRL {
    public static class ControlerKDS {
        public static void deletaProducao(iItemControler item) {
            deletaProducao(new List<iItemControler>() { item });
        }

        public static void deletaProducao(List<iItemControler> list) {
            if (list.Count == 0) return;

            // Flattens getItensAll of every controller into one list of item ids, formatted by
            // util.getIDs for the IN clause.
            string ids = util.getIDs(list.Select(i => i.getItensAll()).SelectMany(l => l).Select(i => i.Id).ToList());

            clsAcessoDados.executar("UPDATE kds SET data_deletado = NOW() WHERE id IN " + ids);
        }

        public static void adicionaProducao(List<iItemControler> list) {
            if (list.Count == 0) return;

            StringBuilder sb = new StringBuilder();

            foreach (var item in list) {
                // A code of zero or less turns its filter off; with pdvCodigoEntrega = 5, items
                // with Cod_prod 5 are skipped.
                foreach (var i in item.getItensAll().Where(i => Configuracao.pdvCodigoEntrega > 0 ? i.Cod_prod != Configuracao.pdvCodigoEntrega : true).Where(i => Configuracao.pdvCodigoCouvert > 0 ? i.Cod_prod != Configuracao.pdvCodigoCouvert : true)) {
                    sb.Append("(");

                    sb.Append(i.Id);
                    sb.Append(",");
                    sb.Append(i.Num_seq_ped);

                    sb.Append("),");
                }
            }

            // Every item may have been filtered out, in which case no statement is sent.
            if (sb.Length == 0) return;

            // Drops the trailing comma, so "(10,1),(11,2)," becomes "(10,1),(11,2)".
            sb.Length--;

            // The self-assignment on duplicate keys leaves existing rows unchanged instead of
            // failing the whole insert.
            clsAcessoDados.executar("INSERT INTO kds (id, num_seq_ped) VALUES " + sb.ToString() + " ON DUPLICATE KEY UPDATE num_seq_ped = num_seq_ped");
        }
    }
}
