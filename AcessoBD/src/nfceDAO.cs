/*
 * Stores NFC-e records in the nfce table and answers the queries around their emission. Select and
 * Pendentes join nfce with pedido and movimento, so each note is shown with its movement code and
 * order total. UpdateStatus inserts when Cod_nfe is 0 and updates by id afterwards. The other
 * helpers find pending, timed-out or offline notes by series, order sequence or date. Throughout,
 * a note whose status is Autorizada, Cancelada or Inutilizada is excluded from the pending sets,
 * and any other status counts as pending.
 */
using System;
using BLL;
using System.Data;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class nfceDAO : clsNegocios
    {
        public nfceDAO()
            : base("nfce", "", "")
        { }

        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            // Replaces colunas on every call and wraps cond with the joins. Callers therefore pass
            // only an optional WHERE clause that uses the nf, p and m aliases. Results come back
            // newest first by id.
            colunas = "nf.id as 'ID'" +
                ", nf.serie as 'Serie'" +
                ", nf.numero as 'Numero'" +
                ", nf.cnf as CNF" +
                ", nf.status as 'Status'" +
                ", IF(nf.online = 1, 'ON', 'OFF') as 'Emissao'" +
                ", m.cod_mov as 'MOV'" +
                ", p.num_seq_ped as 'NSP'" +
                ", p.total_alt_ped as Total" +
                ", p.cpf_cnpj as 'CPF / CNPJ'" +
                ", nf.msg as 'Mensagem'" +
                ", nf.chave as 'Chave de acesso'" +
                ", nf.dhEmi as 'Data Emi.'" +
                ", nf.nProt as 'Autorizacao'" +
                ", nf.cancelamento as 'Cancelamento'" +
                ", nf.dhCont as 'Entrada em contingencia'";

            cond = "nf inner join pedido p on nf.num_seq_ped = p.num_seq_ped" +
                " inner join movimento m on m.num_seq_ped = p.num_seq_ped " +
                cond + " order by id desc";

            return base.Select(cond, colunas_add, limit);
        }

        /// <summary>
        /// Always refuses deletion through the generic path by returning false. Notes are removed
        /// only through the static Delete(nfe).
        /// </summary>
        public override bool Delete(string cod) { return false; }

        private static string texto(object valor)
        {
            return MySqlHelper.EscapeString(Convert.ToString(valor));
        }

        public static int numeroUltimaNFCe(int serie)
        {
            // IFNULL turns the null MAX of an empty series into 0. For example, series 1 holding
            // numbers 5 and 7 yields 7.
            return Convert.ToInt32(clsAcessoDados.executar("SELECT IFNULL(MAX(numero), 0) FROM nfce WHERE serie = " + serie.ToString()).Rows[0][0]);
        }

        public static void UpdateStatus(nfe objNFCe)
        {
            // A Cod_nfe of 0 means the note is not stored yet: the row is inserted and its new key
            // copied back. Otherwise the existing row is updated by id.
            if (objNFCe.Cod_nfe == 0)
            {
                clsAcessoDados.executar("INSERT INTO nfce VALUES" +
                    "(null" +
                    ", " + objNFCe.ObjMov.ObjPedido.Num_seq_ped.ToString() +
                    ", " + objNFCe.ObjIdent.CNF +
                    ", " + FormataBD.Boolean(objNFCe.Online) +
                    ", " + objNFCe.ObjIdent.Serie +
                    ", " + objNFCe.ObjIdent.NNF +
                    ", '" + objNFCe.Status.ToString() + "'" +
                    ", '" + texto(objNFCe.ObjIdent.ChaveAcesso) + "'" +
                    ", '" + FormataBD.DataHora(objNFCe.ObjIdent.DhEmi) + "'" +
                    ", '" + texto(objNFCe.ObjIdent.NProt) + "'" +
                    ", " + FormataBD.String(objNFCe.Msg) +
                    ", null" +
                    ", " + (objNFCe.Online ? "null" : "'" + FormataBD.DataHora(objNFCe.DhCont) + "'") +
                    ", " + objNFCe.NuvemId.ToString() +
                    ")");

                // Must follow the insert directly so that LastId returns this row's key.
                objNFCe.Cod_nfe = clsAcessoDados.LastId();
            }
            else
            {
                // Unlike the insert, the update leaves num_seq_ped, cnf, online, serie, numero and
                // dhCont as stored, and it also writes cancelamento.
                clsAcessoDados.executar("UPDATE nfce SET " +
                    "nuvemId = '" + objNFCe.NuvemId.ToString() + "'" +
                    ", status = '" + objNFCe.Status.ToString() + "'" +
                    ", chave = '" + texto(objNFCe.ObjIdent.ChaveAcesso) + "'" +
                    ", dhEmi = '" + FormataBD.DataHora(objNFCe.ObjIdent.DhEmi) + "'" +
                    ", nProt = '" + texto(objNFCe.ObjIdent.NProt) + "'" +
                    ", cancelamento = '" + texto(objNFCe.Cancelamento_nfe) + "'" +
                    ", msg = " + FormataBD.String(objNFCe.Msg) +
                    " WHERE id = " + objNFCe.Cod_nfe.ToString()
                    );
            }
        }

        public static void UpdateMsg(string id, Exception ex)
        {
            // id is placed unquoted. The message passes through util.getStringNoEmoj before
            // escaping, and a null result becomes empty.
            clsAcessoDados.executar("UPDATE nfce SET msg = '" + MySqlHelper.EscapeString(util.getStringNoEmoj(ex.Message) ?? "") + "' WHERE id = " + id);
        }

        /// <summary>
        /// retorna todos sequenciais não autorizados
        /// </summary>
        public static DataTable Pendentes(string series)
        {
            // series is inserted verbatim after IN, so the caller must pass a parenthesized list
            // such as (1,2).
            return clsAcessoDados.executar("SELECT n.serie as Serie" +
                ", n.numero as 'Numero'" +
                ", n.cnf as 'CNF'" +
                ", n.status as 'Status'" +
                ", IF(n.online = 1, 'ON', 'OFF') as 'Emissao'" +
                ", m.cod_mov as 'MOV'" +
                ", p.num_seq_ped as 'NSP'" +
                ", n.msg as 'Mensagem'" +
                ", n.chave as 'Chave de acesso'" +
                ", n.dhEmi as 'Data Emi.'" +
                ", n.nProt as 'Autorizacao'" +
                ", n.cancelamento as 'Cancelamento'" +
                ", n.dhCont as 'Entrada em contingencia'" +
                " from nfce n inner join pedido p on n.num_seq_ped = p.num_seq_ped" +
                " inner join movimento m on m.num_seq_ped = p.num_seq_ped" +
                " where n.serie IN " + series + " and n.status not in (" +
                "'" + NFeStatus.Autorizada.ToString() + "'," +
                "'" + NFeStatus.Cancelada.ToString() + "'," +
                "'" + NFeStatus.Inutilizada.ToString() + "') " +
                "order by n.id desc");
        }

        /// <summary>
        /// retorna id's que falta autorizar
        /// </summary>
        public static DataTable NSPPendentes(int serie, bool timeout)
        {
            // When timeout is true, only notes in Timeout status are returned. Otherwise every
            // pending note of the series is returned, newest first.
            string status = timeout ? ("in ('" + NFeStatus.Timeout.ToString() + "') ") : ("not in (" +
                "'" + NFeStatus.Autorizada.ToString() + "'," +
                "'" + NFeStatus.Cancelada.ToString() + "'," +
                "'" + NFeStatus.Inutilizada.ToString() + "') ");

            return clsAcessoDados.executar("select id from nfce where serie = " + serie.ToString() +
                " and status " + status +
                "order by id desc");
        }

        /// <summary>
        /// retorna quantidade nfce pendentes (entre uma data)
        /// </summary>
        public static int Pendentes(DateTime ini, DateTime fim)
        {
            // Counts pending notes whose dhEmi falls between the two dates. COUNT always yields
            // one row, so reading Rows[0][0] never fails for lack of rows.
            return Convert.ToInt32(clsAcessoDados.executar(
                "select COUNT(id) from nfce where status not in (" +
                "'" + NFeStatus.Autorizada.ToString() + "'," +
                "'" + NFeStatus.Cancelada.ToString() + "'," +
                "'" + NFeStatus.Inutilizada.ToString() + "') AND dhEmi between '" + FormataBD.Data(ini) + "' AND '" + FormataBD.Data(fim) + "'").Rows[0][0]
            );
        }

        public static int IdByNsp(int nsp)
        {
            // Reads Rows[0] without checking, so it throws when the order has no note. When
            // several notes exist, the first row returned is used.
            return (int)clsAcessoDados.executar("select id from nfce where num_seq_ped = " + nsp.ToString()).Rows[0][0];
        }

        public static string IdNFCeContigenciaOffline(nfe nfeTimeout)
        {
            // First finds the order sequence of the timed-out note. It then searches the same
            // series for an offline note (online = 0) of that order and returns its id as text, or
            // null if there is none.
            int codNFeTimeout = Convert.ToInt32(clsAcessoDados.executar("select * from nfce where id = " + nfeTimeout.Cod_nfe.ToString()).Rows[0]["num_seq_ped"]);
            DataTable contigenciaOffline = clsAcessoDados.executar("select id from nfce where online = 0 and serie = " + nfeTimeout.ObjIdent.Serie + " and num_seq_ped = " + codNFeTimeout.ToString());

            if (contigenciaOffline.Rows.Count > 0)
            {
                return contigenciaOffline.Rows[0][0].ToString();
            }

            return null;
        }

        public static DataTable Delete(nfe objNFe)
        {
            // Deletes by Cod_nfe and returns whatever executar produces.
            return clsAcessoDados.executar("delete from nfce where id = " + objNFe.Cod_nfe.ToString());
        }
    }
}
