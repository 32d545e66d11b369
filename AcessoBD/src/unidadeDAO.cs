/*
 * Two thin data-access classes over clsNegocios, one for unidade_venda and one for
 * unidade_embalagem. Each passes its table, key and description columns to the base constructor.
 * Insert and Update only delegate to the base.
 */
namespace AcessoBD
{
    //===============================================================
    // unidade
    //
    // descrição : Acesso ao BD referente ao banco da EMPRESA.BD
    //===============================================================
    public class unidadeVendaDAO : clsNegocios
    {
        //===============================================================
        // Construtor
        //===============================================================
        public unidadeVendaDAO() : base("unidade_venda","cod_uv","desc_uv")
        {
            // Aliasing the columns as Codigo and Descricao gives both unit tables the same column
            // names in their results.
            colunas = "cod_uv as Codigo, desc_uv as Descricao";
        }

        public override void Insert(string desc)
        {
            base.Insert(desc);
        }

        public override void Update(int cod,string desc)
        {
            base.Update(cod,desc);
        }

    }

    //===============================================================
    // unidade
    //
    // descrição : Acesso ao BD referente ao banco da EMPRESA.BD
    //===============================================================
    public class unidadeEmbalagemDAO : clsNegocios
    {
        //===============================================================
        // Construtor
        //===============================================================
        public unidadeEmbalagemDAO() : base("unidade_embalagem", "cod_uni", "desc_uni")
        {
            // Same aliases as unidadeVendaDAO, so both unit types expose identical column names.
            colunas = "cod_uni as Codigo, desc_uni as Descricao";
        }

        public override void Insert(string desc)
        {
            base.Insert(desc);
        }

        public override void Update(int cod, string desc)
        {
            base.Update(cod, desc);
        }
    }
}
