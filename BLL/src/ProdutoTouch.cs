/*
 * A product entry in a button group. It holds its owning GrupoTouch, code, description, colour and
 * display order. The constructor parses the order and removes a trailing " Un" from the
 * description.
 */
using System;

namespace BLL
{
    public class ProdutoTouch : ButtonGrupoProduto
    {
        GrupoTouch objGrupo;
        Int64 codigo;
        string descricao;
        string cor;
        int ordem;

        public GrupoTouch ObjGrupo { get => objGrupo; set => objGrupo = value; }
        public long Codigo { get => codigo; set => codigo = value; }
        public string Descricao { get => descricao; set => descricao = value; }
        public string Cor { get => cor; set => cor = value; }
        public int Ordem { get => ordem; set => ordem = value; }

        public ProdutoTouch(GrupoTouch objGrupo, Int64 codigo, string descricao, string cor, string ordem)
        {
            this.objGrupo = objGrupo;
            this.codigo = codigo;
            this.cor = cor;
            // If the order text does not parse, ordem stays 0.
            int.TryParse(ordem, out this.ordem);

            // Example: "Agua Un" becomes "Agua". The length test keeps a description that is
            // exactly " Un" unchanged.
            if (descricao.Length > 3 && descricao.Substring(descricao.Length - 3) == " Un")
                this.descricao = descricao.Substring(0, descricao.Length - 3);
            else
                this.descricao = descricao;
        }

        public string getDescricao()
        {
            return this.descricao;
        }

        public string getCor()
        {
            return this.cor;
        }
    }
}
