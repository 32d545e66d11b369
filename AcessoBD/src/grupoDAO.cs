/*
 * Reads and writes product groups kept as a tree in which each row's path lists its ancestors'
 * ids. A root has an empty path, and a child's path is its parent's path plus the parent id and
 * "/". Select and getTree rebuild that tree from rows ordered by path. Delete and
 * AlteraPathSubgrupos rewrite the descendants' paths when a group disappears or moves. The static
 * report queries join products to their group and can narrow the rows to a chosen list of group
 * ids.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using BLL;
using System.Collections.Generic;
using System.Linq;

namespace AcessoBD
{
	public class grupoDAO : clsNegocios
	{		
	    public grupoDAO() : base("grupo", "id", "nome") { }

        /// <summary>
        /// Builds a flat grid of the group tree for display. The rows are read through the base
        /// class with a join to the anchor product, and cond is appended straight after the join
        /// text, so it must begin with a clause keyword or be empty.
        /// </summary>
        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            // Ordering by g.path puts a parent with path P before its children with path P + id +
            // "/", because a string sorts before any longer string it prefixes.
            List<grupo> lListaGrupos = retornaGrupos(base.Select("g LEFT JOIN produto p ON g.cod_prod = p.cod_prod" + cond + " order by g.path", string.Empty, limit));

            List<grupo> lTree = new List<grupo>();
            foreach (grupo objGrupo in lListaGrupos)
            {
                // Groups with an empty path start a new root, and every other group is passed to
                // grupo.Tree along with the roots gathered so far.
                if (objGrupo.Path == String.Empty)
                    lTree.Add(objGrupo);
                else
                    grupo.Tree(lTree, objGrupo);
            }

            // The eight columns must match, in order and count, the object arrays that
            // getNodeString yields, because DataTable.Rows.Add fills columns by position.
            DataTable dt = new DataTable();
            dt.Columns.Add("Codigo");
            dt.Columns.Add("Nome");
            dt.Columns.Add("Ordem", typeof(int));
            dt.Columns.Add("Android");
            dt.Columns.Add("Categoria");
            dt.Columns.Add("Rodizio");
            dt.Columns.Add("Codigo Âncora");
            dt.Columns.Add("Descrição Âncora");

            for (int i = 0; i < lTree.Count; i++)
            {
                // Roots are visited in list order, and each one adds the rows of its own subtree.
                foreach (object[] obj in (List<object[]>)lTree[i].getNodeString())
                    dt.Rows.Add(obj);
            }

            return dt;
        }

        /// <summary>
        /// Returns false and changes no paths when the base delete fails.
        /// </summary>
        public override bool Delete(string cod)
        {
            // The group is read before it is deleted, because its id and path are still needed for
            // the update after the row is gone.
            grupo objGrupo = retornaGrupo(cod);

            if (base.Delete(cod))
            {
                // Removes the segment "id/" from the matching paths, which moves the deleted
                // group's descendants one level up. For example, with id 7, the path "3/7/9/"
                // becomes "3/9/".
                clsAcessoDados.executar("update grupo set path = REPLACE(path, '" + objGrupo.Id.ToString() + "/','') where path like '/" + FormataBD.Escapa(objGrupo.Path) + objGrupo.Id.ToString() + "%'");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns SQL text instead of running it. The query selects the group and every
        /// descendant, meaning every row whose path starts with the group's path plus its id and
        /// "/".
        /// </summary>
        public static string getIdsLike(string id)
        {
            // int.Parse rejects non-numeric input with a FormatException, and it normalizes the
            // number, so "07" becomes "7".
            string idGrupo = int.Parse(id).ToString();
            return "select id from grupo where path like (select concat(path, id, '/%') from grupo where id = " + idGrupo + ") or id = " + idGrupo;
        }

        public static DataTable getAll()
        {
            return clsAcessoDados.executar("SELECT * FROM grupo g LEFT JOIN produto p ON g.cod_prod = p.cod_prod order by g.path");
        }

        /// <summary>
        /// Inserts a group with a null anchor product and a null photo. The same batch then reads
        /// last_insert_id, and the new id is copied into objGrupo.Id.
        /// </summary>
        public static void InsertPadrao(grupo objGrupo)
        {
            objGrupo.Id = Convert.ToInt32(clsAcessoDados.executar("insert into grupo values(null, '" + FormataBD.Escapa(objGrupo.Path) + "', '" + FormataBD.Escapa(objGrupo.Nome) + "', " + FormataBD.Boolean(objGrupo.Android) + ", " + FormataBD.Boolean(objGrupo.Categoria) + ", " + FormataBD.Boolean(objGrupo.Rodizio) + ", null, '" + FormataBD.Escapa(objGrupo.Remove_prod) + "', '" + FormataBD.Escapa(objGrupo.Grupos_add) + "', '" + FormataBD.Escapa(objGrupo.Cor) + "', " + objGrupo.Ordem.ToString() + ", null);select last_insert_id();").Rows[0][0]);
        }

        /// <summary>
        /// The values are positional, in the order id, path, nome, android, categoria, rodizio,
        /// cod_prod, remove_prod, grupos_add, cor, ordem, foto. The photo goes in as a parameter.
        /// Unlike InsertPadrao, this method never sets objGrupo.Id.
        /// </summary>
        public static void Insert(grupo objGrupo)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText = "insert into grupo values(null, '" + FormataBD.Escapa(objGrupo.Path) + "', '" + FormataBD.Escapa(objGrupo.Nome) + "', " + FormataBD.Boolean(objGrupo.Android) + ", " + FormataBD.Boolean(objGrupo.Categoria) + ", " + FormataBD.Boolean(objGrupo.Rodizio) + ", " + FormataBD.Codigo(objGrupo.ObjProdAncora) + ", '" + FormataBD.Escapa(objGrupo.Remove_prod) + "', '" + FormataBD.Escapa(objGrupo.Grupos_add) + "', '" + FormataBD.Escapa(objGrupo.Cor) + "', " + objGrupo.Ordem.ToString() + ", ?Image)";
            cmd.Parameters.AddWithValue("?Image", objGrupo.Foto);
            clsAcessoDados.executaStoredProcedure(cmd);
        }

        /// <summary>
        /// Rewrites every column of the row with the given id, including its path. The paths of its
        /// subgroups are handled separately by AlteraPathSubgrupos.
        /// </summary>
        public static void Update(grupo objGrupo)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.CommandText = "update grupo set path = '" + FormataBD.Escapa(objGrupo.Path) + "', nome = '" + FormataBD.Escapa(objGrupo.Nome) + "', android = " + FormataBD.Boolean(objGrupo.Android) + ", categoria = " + FormataBD.Boolean(objGrupo.Categoria) + ", rodizio = " + FormataBD.Boolean(objGrupo.Rodizio) + ", cod_prod = " + FormataBD.Codigo(objGrupo.ObjProdAncora) + ", remove_prod = '" + FormataBD.Escapa(objGrupo.Remove_prod) + "', grupos_add = '" + FormataBD.Escapa(objGrupo.Grupos_add) + "', cor = '" + FormataBD.Escapa(objGrupo.Cor) + "', ordem = " + objGrupo.Ordem.ToString() + ", foto = ?Image where id = " + objGrupo.Id.ToString();
            cmd.Parameters.AddWithValue("?Image", objGrupo.Foto);
            clsAcessoDados.executaStoredProcedure(cmd);
        }

        /// <summary>
        /// Moves the subgroups with a group whose parent changed: the start of their paths (the
        /// group's old path followed by its id) becomes its new path followed by its id.
        /// </summary>
        public static void AlteraPathSubgrupos(grupo objGrupo, string pathAntigo)
        {
            // Example with old path "3/", id 7 and new path "5/": antigo is "3/7/" and novo is
            // "5/7/". For "3/7/9/", CHAR_LENGTH gives 4, so the text from character 5 is "9/", and
            // the result is "5/7/9/".
            MySqlCommand cmd = new MySqlCommand("update grupo set path = CONCAT(?novo, SUBSTRING(path, CHAR_LENGTH(?antigo) + 1)) where path like CONCAT(?antigo, '%')");
            cmd.Parameters.AddWithValue("?antigo", pathAntigo + objGrupo.Id.ToString() + "/");
            cmd.Parameters.AddWithValue("?novo", objGrupo.Path + objGrupo.Id.ToString() + "/");
            clsAcessoDados.executar(cmd);
        }

        /// <summary>
        /// ids must already be a parenthesized list such as "(1,2)", because it is appended
        /// directly after "in".
        /// </summary>
        public static List<grupo> retornaFromIds(string ids)
        {
            return retornaGrupos(clsAcessoDados.executar("select * from grupo where id in " + ids));
        }

        public static List<grupo> retornaAddFromPipe(string pipe)
        {
            // A pipe string such as "4|9" becomes "(4,9)". Every piece must parse as an integer,
            // so an empty string or a trailing pipe throws a FormatException.
            return retornaGrupos(clsAcessoDados.executar("select * from grupo where id in (" + string.Join(",", pipe.Split('|').Select(s => int.Parse(s).ToString())) + ")"));
        }

        public static grupo retornaGrupo(string id)
        {
            // Returns null when no group has that id.
            DataTable dt = clsAcessoDados.executar("SELECT * FROM grupo g LEFT JOIN produto p ON g.cod_prod = p.cod_prod WHERE id = " + int.Parse(id).ToString());
            if (dt.Rows.Count > 0)
                return grupo.retornaGrupo(dt.Rows[0], true);
            else
                return null;
        }

        public static List<grupo> retornaGrupos(DataTable table)
        {
            List<grupo> list = new List<grupo>();
            // An empty table gives an empty list.
            foreach (DataRow dr in table.Rows)
                list.Add(grupo.retornaGrupo(dr, true));
            return list;
        }

        /// <summary>
        /// Builds the whole tree the same way Select does, but with no filter or limit, and it
        /// returns the root grupo objects.
        /// </summary>
        public static List<grupo> getTree()
        {
            List<grupo> lListaGrupos = retornaGrupos(getAll());

            List<grupo> lTree = new List<grupo>();
            foreach (grupo objGrupo in lListaGrupos)
            {
                if (objGrupo.Path == String.Empty)
                    lTree.Add(objGrupo);
                else
                    grupo.Tree(lTree, objGrupo);
            }

            return lTree;
        }

        /// <summary>
        /// The rows are not ordered, so this list is not suitable for building the tree.
        /// </summary>
        public static DataTable getGrupos()
        {
            return clsAcessoDados.executar("SELECT * FROM grupo g LEFT JOIN produto p ON g.cod_prod = p.cod_prod");
        }

        public static List<grupo> retornaGrupos()
        {
            return retornaGrupos(getGrupos());
        }

        /// <summary>
        /// Turns a list such as "(1,2)" into " and g.id in (1,2)". A null or empty value is left as
        /// it is, and string concatenation then adds nothing.
        /// </summary>
        private static void condicaoSelecionados(ref string selecionados)
        {
            if (!String.IsNullOrEmpty(selecionados))
                selecionados = " and g.id in " + selecionados;
        }

        public static List<dadosRelat1> ListaProdutos(string selecionados)
        {
            condicaoSelecionados(ref selecionados);
            return dadosRelat1.ListaProdutos(clsAcessoDados.executar("SELECT g.nome, p.cod_prod, p.desc_final_prod, p.preco_vnd_prod, p.preco_vnd2_prod, p.preco_vnd3_prod, p.preco_vnd4_prod FROM produto p INNER JOIN grupo g on p.id_grupo = g.id WHERE p.stt_prod = 1" + selecionados));
        }

        /// <summary>
        /// The last column is cost times stock, floored at zero by GREATEST. For example, cost 2.50
        /// with stock 4 gives 10.00, while stock -3 gives 0.
        /// </summary>
        public static List<dadosRelat1> Estoque(string selecionados)
        {
            condicaoSelecionados(ref selecionados);
            return dadosRelat1.Produtos(clsAcessoDados.executar("SELECT g.nome, p.cod_prod, p.desc_final_prod, e.estoque_prod, p.preco_cst_prod, GREATEST(p.preco_cst_prod * e.estoque_prod, 0) FROM produto p INNER JOIN grupo g on p.id_grupo = g.id INNER JOIN estoque e ON p.cod_prod = e.cod_prod WHERE p.stt_prod = 1" + selecionados));
        }

        /// <summary>
        /// Only products that have a minimum quantity above zero and stock at or below that minimum
        /// are included.
        /// </summary>
        public static List<dadosRelat1> EstoqueMinimo(string selecionados)
        {
            condicaoSelecionados(ref selecionados);
            return dadosRelat1.Produtos(clsAcessoDados.executar("SELECT g.nome, p.cod_prod, p.desc_final_prod, e.estoque_prod, p.preco_cst_prod, GREATEST(p.preco_cst_prod * e.estoque_prod, 0) FROM produto p INNER JOIN grupo g on p.id_grupo = g.id INNER JOIN estoque e ON p.cod_prod = e.cod_prod WHERE p.qtd_min_prod > 0 AND e.estoque_prod <= p.qtd_min_prod AND p.stt_prod = 1" + selecionados));
        }

        /// <summary>
        /// These queries have no WHERE, so the group filter lands in the ON clause of the inner
        /// join with grupo, which still drops the products of other groups. flt2 has no IFNULL and
        /// is NULL when no adjustment falls between the dates, while flt3 falls back to 0.
        /// </summary>
        public static DataTable EntradasSaidas(DateTime inicio, DateTime fim, string selecionados)
        {
            condicaoSelecionados(ref selecionados);
            return clsAcessoDados.executar("SELECT g.nome as str1, p.desc_final_prod as str2, e.estoque_prod as flt1, (SELECT SUM(qtd_ea) FROM estoque_ajustes WHERE cod_prod = p.cod_prod AND DATE(data_ea) BETWEEN '" + FormataBD.DataHora(inicio) + "' AND '" + FormataBD.DataHora(fim) + "') AS flt2, (SELECT IFNULL(SUM(qtd_it), 0) FROM itens WHERE cod_prod = p.cod_prod AND DATE(dt_hr_it) BETWEEN '" + FormataBD.DataHora(inicio) + "' AND '" + FormataBD.DataHora(fim) + "' AND deleta_it = 0) AS flt3 FROM produto p INNER JOIN estoque e ON p.cod_prod = e.cod_prod INNER JOIN grupo g ON p.id_grupo = g.id" + selecionados);
        }

        /// <summary>
        /// Sums the adjustments and the non-deleted item quantities after inicio, each defaulting
        /// to 0. Only products registered on or before the date of inicio are counted, and the
        /// group filter sits in the join's ON clause ahead of WHERE.
        /// </summary>
        public static DataTable Inventario(DateTime inicio, string selecionados)
        {
            condicaoSelecionados(ref selecionados);
            return clsAcessoDados.executar("SELECT g.nome as str1, p.desc_final_prod as str2, p.preco_cst_prod as flt4, p.uni_prod as str3, e.estoque_prod as flt1, IFNULL((SELECT SUM(qtd_ea) FROM estoque_ajustes WHERE cod_prod = p.cod_prod AND data_ea > '" + FormataBD.DataHora(inicio) + "'), 0) AS flt2, IFNULL((SELECT IFNULL(SUM(qtd_it), 0) FROM itens WHERE cod_prod = p.cod_prod AND dt_hr_it > '" + FormataBD.DataHora(inicio) + "' AND deleta_it = 0), 0) AS flt3 FROM produto p INNER JOIN estoque e ON p.cod_prod = e.cod_prod INNER JOIN grupo g ON p.id_grupo = g.id" + selecionados + " WHERE p.dt_cad_prod <= '" + FormataBD.Data(inicio) + "'");
        }
    }
}
