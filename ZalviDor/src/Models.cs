/*
 * Builds one instance of each sync model and gives each a back-reference to this container. It
 * then collects them in List, the sequence that the product sync walks for both deletions and
 * inserts. The distance and neighbourhood models are added only when pdvTaxaEntregaNuvem is true
 * at construction time. Typed accessors return the same instances held in List, so state set on a
 * model during a sync, such as its data, is also visible through them, for example through Produto
 * for the image download.
 */
using CustomControls;
using System.Collections.Generic;
using static CustomControls.Configuracao;

namespace ZalviDor
{
    class Models
    {
        ModelParceiro parceiro;
        ModelParceiroSaldo parceiroSaldo;
        ModelParceiroEndereco parceiroEndereco;
        ModelPermissoes permissoes;
        ModelDistancia distancias;
        ModelBairros bairros;

        ModelMoeda moeda;
        ModelGrupo grupo;
        ModelImpressora impressora;
        ModelUnidadeEmbalagem unidadeEmbalagem;
        ModelUnidadeVenda unidadeVenda;
        ModelPergunta pergunta;
        ModelPerguntaResposta perguntaResposta;
        ModelProduto produto;
        ModelImposto imposto;
        ModelProdutoCombo produtoCombo;
        ModelProdutoPergunta produtoPergunta;


        public Models()
        {
            // The models back-reference is assigned by the object initializer, which runs after
            // each model's constructor, so the reference is not yet set inside those constructors.
            parceiro = new ModelParceiro() { models = this };
            parceiroSaldo = new ModelParceiroSaldo() { models = this };
            parceiroEndereco = new ModelParceiroEndereco() { models = this };
            permissoes = new ModelPermissoes() { models = this };
            distancias = new ModelDistancia() { models = this };
            bairros = new ModelBairros() { models = this };
            moeda = new ModelMoeda() { models = this };
            grupo = new ModelGrupo() { models = this };
            impressora = new ModelImpressora() { models = this };
            unidadeEmbalagem = new ModelUnidadeEmbalagem() { models = this };
            unidadeVenda = new ModelUnidadeVenda() { models = this };
            pergunta = new ModelPergunta() { models = this };
            perguntaResposta = new ModelPerguntaResposta() { models = this };
            produto = new ModelProduto() { models = this };
            imposto = new ModelImposto() { models = this };
            produtoCombo = new ModelProdutoCombo() { models = this };
            produtoPergunta = new ModelProdutoPergunta() { models = this };




            // SincProdutos applies deletions and inserts in this order, so moving an entry changes
            // which local table is written first. The parceiro models follow all product-related
            // models.
            List = new List<Model>()
            {
                moeda,
                grupo,
                impressora,
                unidadeEmbalagem,
                unidadeVenda,
                produto,
                pergunta,
                perguntaResposta,
                imposto,
                produtoCombo,
                produtoPergunta,

                parceiro,
                parceiroSaldo,
                parceiroEndereco,
                permissoes
            };

            // The setting is read once here, so changing pdvTaxaEntregaNuvem affects only Models
            // instances built afterwards. SincProdutos builds a new instance on each run.
            if (pdvTaxaEntregaNuvem)
            {
                List.Add(distancias);
                List.Add(bairros);
            }

        }

        /// <summary>
        /// These accessors return the very instances stored in List rather than new ones.
        /// </summary>
        internal ModelParceiro Parceiro => parceiro;
        internal ModelMoeda Moeda => moeda;
        internal ModelGrupo Grupo => grupo;
        internal ModelImpressora Impressora => impressora;
        internal ModelUnidadeEmbalagem UnidadeEmbalagem => unidadeEmbalagem;
        internal ModelUnidadeVenda UnidadeVenda => unidadeVenda;
        internal ModelPergunta Pergunta => pergunta;
        internal ModelPerguntaResposta PerguntaResposta => perguntaResposta;
        internal ModelProduto Produto => produto;
        internal ModelImposto Imposto => imposto;
        internal ModelProdutoCombo ProdutoCombo => produtoCombo;
        internal ModelProdutoPergunta ProdutoPergunta => produtoPergunta;
        internal List<Model> List { get => list; set => list = value; }

        List<Model> list;
    }
}
