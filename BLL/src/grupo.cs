/*
 * A product group record built from DataRow columns. Path holds the ids of its ancestors separated
 * by '/', and the tree is built from it. Tree places a node under its ancestors by following
 * PathSplit one level at a time. getNodeString flattens the tree depth-first into display rows,
 * indented by depth. Parents must be in the tree before their children are added, because Tree
 * only attaches a node to nodes that are already present.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    public class grupo
    {
        private int id;
        private string path;
        private string nome;
        private bool android;
        private bool categoria;
        private bool rodizio;
        private string remove_prod;
        private string grupos_add;
        private string cor;
        private int ordem;
        private string subgrupos;
        private string produtos;
        private bool subgrupo;
        private Byte[] foto;
        private produto objProdAncora;
        private string[] pathSplit;
        private string space;
        private List<grupo> objFilhos;

        public int Id { get => id; set => id = value; }
        public string Path { get => path; set => path = value; }
        public string Nome { get => nome; set => nome = value; }
        public bool Android { get => android; set => android = value; }
        public bool Categoria { get => categoria; set => categoria = value; }
        public bool Rodizio { get => rodizio; set => rodizio = value; }
        public string Remove_prod { get => remove_prod; set => remove_prod = value; }
        public string Grupos_add { get => grupos_add; set => grupos_add = value; }
        public string Cor { get => cor; set => cor = value; }
        public int Ordem { get => ordem; set => ordem = value; }
        public string Subgrupos { get => subgrupos; set => subgrupos = value; }
        public string Produtos { get => produtos; set => produtos = value; }
        public bool Subgrupo { get => subgrupo; set => subgrupo = value; }
        public byte[] Foto { get => foto; set => foto = value; }
        public produto ObjProdAncora { get => objProdAncora; set => objProdAncora = value; }

        public string CodigoProduto()
        {
            if (objProdAncora == null)
                return string.Empty;
            else
                return ObjProdAncora.Cod_prod.ToString();
        }

        public string DescricaoProduto()
        {
            if (objProdAncora == null)
                return string.Empty;
            else
                return ObjProdAncora.Desc_final_prod;
        }

        public grupo() { }

        /// <summary>
        /// Everything arrives as text. id and ordem become 0 if they do not parse, and the flags
        /// are true only for "1". geraIndex runs last because it needs the trimmed path.
        /// </summary>
        public grupo(string id, string path, string nome, string android, string categoria, string rodizio, string remove_prod, string grupos_add, string cor, string ordem, object foto, produto objProdAncora, string subgrupos = "", string produtos = "")
        {
            int.TryParse(id, out this.id);
            // Leading slashes are removed, so "/3/7/" is stored as "3/7/".
            this.path = path.TrimStart(new char[] { '/' });
            this.nome = nome;
            this.android = FormataBD.Boolean(android);
            this.categoria = FormataBD.Boolean(categoria);
            this.rodizio = FormataBD.Boolean(rodizio);
            this.remove_prod = remove_prod;
            this.grupos_add = grupos_add;
            this.objProdAncora = objProdAncora;
            this.cor = cor;
            int.TryParse(ordem, out this.ordem);
            try
            {
                // A DBNull or any other non-byte[] value makes the cast throw, and the catch then
                // leaves the photo as null.
                this.foto = (byte[])foto;
            }
            catch
            {
                this.foto = null;
            }
            objFilhos = new List<grupo>();
            this.subgrupos = subgrupos;
            this.produtos = produtos;

            geraIndex();
        }

        /// <summary>
        /// Builds a standalone node with path "/". geraIndex is not called, so pathSplit and space
        /// stay null.
        /// </summary>
        public grupo(string nome)
        {
            this.nome = nome;
            this.path = "/";
            this.android = this.categoria = true;
            objFilhos = new List<grupo>();
        }

        /// <summary>
        /// Changes only path, and adds a leading slash: a parent with path "3/" and id 7 gives
        /// "/3/7/". PathSplit and the indentation are not recomputed.
        /// </summary>
        public void setPai(grupo pai)
        {
            if (pai == null)
                path = "/";
            else
                path = "/" + pai.path + pai.id.ToString() + "/";
        }

        /// <summary>
        /// Example: "3/7/" splits into "3", "7" and "", which is three parts and gives 18 spaces.
        /// An empty path leaves both fields unset.
        /// </summary>
        private void geraIndex()
        {
            if (path != string.Empty)
            {
                pathSplit = path.Split(new char[] { '/' });
                space = new string(' ', (pathSplit.Length * 6)).ToString();
            }
        }

        public string[] PathSplit { get => pathSplit; set => pathSplit = value; }
        public List<grupo> ObjFilhos { get => objFilhos; set => objFilhos = value; }

        /// <summary>
        /// Depth-first pre-order: the row for this node, then all rows of each child in list order.
        /// Each row holds id, indented name, order, three flag labels and the anchor product's code
        /// and description.
        /// </summary>
        public List<object[]> getNodeString()
        {
            List<object[]> result = new List<object[]>();

            result.Add(new object[]{this.Id,
                                space + this.Nome,
                                Ordem,
                                android ? "Android" : string.Empty,
                                categoria ? "Categoria" : string.Empty,
                                rodizio ? "Rodizio" : string.Empty,
            CodigoProduto(),
            DescricaoProduto()});

            foreach (grupo g in objFilhos)
                result.AddRange(g.getNodeString());

            return result;
        }

        /// <summary>
        /// Compares this node's id, as text, with the path segment of the child at the given level.
        /// </summary>
        public bool pai(grupo filho, int nivel)
        {
            if (this.Id.ToString() == filho.PathSplit[nivel])
                return true;
            return false;
        }

        /// <summary>
        /// Finds the root whose id equals the child's first path segment and continues from level
        /// 1. If no root matches, the child is not added anywhere.
        /// </summary>
        public static void Tree(List<grupo> objList, grupo objFilho)
        {
            foreach (grupo n in objList)
                if (n.pai(objFilho, 0))
                {
                    Tree(n, objFilho, 1);
                    break;
                }
        }

        /// <summary>
        /// An empty segment means the path has ended, so the child belongs here. Example: "3/7/"
        /// gives "3", "7" and "", so the path goes root 3, then child 7 at level 1, and level 2 is
        /// empty, so the node is added under 7.
        /// </summary>
        public static void Tree(grupo objPai, grupo objFilho, int nivel)
        {
            if (objFilho.PathSplit[nivel] == string.Empty)
                objPai.objFilhos.Add(objFilho);
            else
                foreach (grupo n in objPai.objFilhos)
                    if (n.pai(objFilho, nivel))
                    {
                        Tree(n, objFilho, ++nivel);
                        break;
                    }
        }

        /// <summary>
        /// Returns null when the row has no grupos_add column. An anchor product is built only when
        /// ancora is true and a desc_final_prod column exists.
        /// </summary>
        public static grupo retornaGrupo(DataRow row, bool ancora = true)
        {
            if (row.Table.Columns.Contains("grupos_add"))
                return new grupo(row["id"].ToString(), row["path"].ToString(), row["nome"].ToString(), row["android"].ToString(), row["categoria"].ToString(), row["rodizio"].ToString(), row["remove_prod"].ToString(), row["grupos_add"].ToString(), row["cor"].ToString(), row["ordem"].ToString(), row["foto"], ancora && row.Table.Columns.Contains("desc_final_prod") ? produto.retornaProdutoExiste(row) : null);
            else
                return null;
        }

        /// <summary>
        /// Makes one grupo per row in table order; it does not link them into a tree.
        /// </summary>
        public static List<grupo> retornaGruposSubgrupos(DataTable table)
        {
            List<grupo> result = new List<grupo>();

            foreach (DataRow row in table.Rows)
                result.Add(retornaGrupoSubgrupo(row));

            return result;
        }

        /// <summary>
        /// The photo and anchor product are always null here. The row must have subgrupos and
        /// produtos columns.
        /// </summary>
        public static grupo retornaGrupoSubgrupo(DataRow row)
        {
            return new grupo(row["id"].ToString(), row["path"].ToString(), row["nome"].ToString(), row["android"].ToString(), row["categoria"].ToString(), row["rodizio"].ToString(), row["remove_prod"].ToString(), row["grupos_add"].ToString(), row["cor"].ToString(), row["ordem"].ToString(), null, null, row["subgrupos"].ToString(), row["produtos"].ToString());
        }
    }
}
