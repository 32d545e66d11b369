/*
 * Builds one semicolon-separated export line per product, with 23 columns in the order of the
 * header comment. The constructor maps produto values into string fields, fills fixed values or
 * empty strings for the columns it has no data for, and ToString joins them all. Every field is
 * formatted once at construction, so later changes to the produto are not reflected.
 */
namespace BLL
{
    public class siteMercado
    {
        //Id_Loja;	Departamento;	Categoria;	Subcategoria;	Marca;	Unidade;	Volume;	codigo_barra;	Nome;	dt_cadastro;	dt_ultima_alteracao;	vlr_produto;	vlr_promocao;	qtd_estoque_atual;	qtd_estoque_minimo;	Descricao;	ativo;	plu;	vlr_compra;	validade_proxima;	vlr_atacado;	qtd_atacado;	image_url

        private string Id_Loja;
        private string Departamento;
        private string Categoria;
        private string Subcategoria;
        private string Marca;
        private string Unidade;
        private string Volume;
        private string codigo_barra;
        private string Nome;
        private string dt_cadastro;
        private string dt_ultima_alteracao;
        private string vlr_produto;
        private string vlr_promocao;
        private string qtd_estoque_atual;
        private string qtd_estoque_minimo;
        private string Descricao;
        private string ativo;
        private string plu;
        private string vlr_compra;
        private string validade_proxima;
        private string vlr_atacado;
        private string qtd_atacado;
        private string image_url;

        public siteMercado(produto p)
        {
            this.Id_Loja = "1";
            // The product group name fills both Departamento and Categoria.
            this.Departamento = p.ObjGrupo.Nome;
            this.Categoria = p.ObjGrupo.Nome;
            this.Subcategoria = "";
            this.Marca = "";
            this.Unidade = p.Uni_prod;
            this.Volume = "";
            // The product code fills both codigo_barra and plu.
            this.codigo_barra = p.Cod_prod.ToString();
            this.Nome = p.Desc_final_prod;
            // Both dates are written as day/month/year, for example 05/03/2024.
            this.dt_cadastro = p.Dt_cad_prod.ToString("dd/MM/yyyy");
            this.dt_ultima_alteracao = p.Dt_alt_prod.ToString("dd/MM/yyyy");
            // Price and stock use the default ToString, so the decimal separator follows the
            // current culture.
            this.vlr_produto = p.Preco_vnd_prod.ToString();
            this.vlr_promocao = "";
            this.qtd_estoque_atual = p.Estoque_prod.ToString();
            this.qtd_estoque_minimo = "";
            this.Descricao = "";
            // The active flag becomes "S" when Stt_prod is true and "N" otherwise.
            this.ativo = p.Stt_prod ? "S" : "N";
            this.plu = p.Cod_prod.ToString();
            this.vlr_compra = "";
            this.validade_proxima = "";
            this.vlr_atacado = "";
            this.qtd_atacado = "";
            this.image_url = "";
        }
        public override string ToString()
        {
            // Fields appear in the header's order with no trailing separator, and empty fields
            // show up as consecutive semicolons.
            return Id_Loja + ";" +
                Departamento + ";" +
                Categoria + ";" +
                Subcategoria + ";" +
                Marca + ";" +
                Unidade + ";" +
                Volume + ";" +
                codigo_barra + ";" +
                Nome + ";" +
                dt_cadastro + ";" +
                dt_ultima_alteracao + ";" +
                vlr_produto + ";" +
                vlr_promocao + ";" +
                qtd_estoque_atual + ";" +
                qtd_estoque_minimo + ";" +
                Descricao + ";" +
                ativo + ";" +
                plu + ";" +
                vlr_compra + ";" +
                validade_proxima + ";" +
                vlr_atacado + ";" +
                qtd_atacado + ";" +
                image_url;
        }
    }
}
