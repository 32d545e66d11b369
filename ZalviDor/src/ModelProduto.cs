/*
 * Syncs products into the local produto table. sync fetches products, fills local-only columns
 * with fixed defaults, then joins NCM, tax and unit data under the prefixes n., i. and u. It fails
 * if any product loses its match. loadRelation caches the nuvemId to cod_prod map that answer rows
 * use for translation. posInsert guarantees an estoque row for every product, and delete cascades
 * through dependent tables.
 */
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace ZalviDor
{
    class ModelProduto : Model
    {
        public ModelProduto() : base("produto", "cod_prod", "Produto", "nuvemId") { }

        public async override Task<DataTable> sync(API.nuvemAPI api, Token token, Loja loja, System.DateTime inicio, System.DateTime fim)
        {
            DataTable produtos = await api.SyncProduto(token, loja, inicio, fim);

            // An empty response returns a fresh empty table, so insert produces no SQL.
            if (produtos.Columns.Count == 0 || produtos.Rows.Count == 0)
            {
                return new DataTable();
            }

            // These columns exist only locally. The loop below fills them with fixed values:
            // embalagem 1, fornecedor 1, class_sped "00" and origem 0.
            produtos.Columns.Add("cod_emb", typeof(int));
            produtos.Columns.Add("cod_forn", typeof(int));
            produtos.Columns.Add("icms_origem", typeof(int));
            produtos.Columns.Add("class_sped", typeof(string));
            produtos.Columns.Add("desc_final_prod", typeof(string));
            produtos.Columns.Add("slct_emb_prod", typeof(bool));
            produtos.Columns.Add("dt_cad_prod", typeof(DateTime));
            produtos.Columns.Add("dt_alt_prod", typeof(DateTime));

            foreach (DataRow row in produtos.Rows)
            {
                row["cod_emb"] = 1;
                row["cod_forn"] = 1;
                row["class_sped"] = "00";
                row["icms_origem"] = 0;
                row["desc_final_prod"] = row["desc_prod"];
                row["slct_emb_prod"] = false;
                // Cloud timestamps are parsed and shifted to local time before storage.
                row["dt_cad_prod"] = Convert.ToDateTime(row["createdAt"]).ToLocalTime();
                row["dt_alt_prod"] = Convert.ToDateTime(row["updatedAt"]).ToLocalTime();
                // Promotion dates are converted only when present, so a DBNull stays null.
                if (row["promocao_de"] != DBNull.Value) row["promocao_de"] = Convert.ToDateTime(row["promocao_de"]).ToLocalTime();
                if (row["promocao_ate"] != DBNull.Value) row["promocao_ate"] = Convert.ToDateTime(row["promocao_ate"]).ToLocalTime();
                // ncmId is forced to int so it can match the int ncm numbers read locally.
                row["ncmId"] = Convert.ToInt32(row["ncmId"]);

                util.setCellIfNull(0, row, "dias_vld_prod");
                util.setCellIfNull(0, row, "tam_emb_prod");
                util.setCellIfNull(null, row, "cod_aux", true);
            }

            // The full id list is the baseline for detecting products that a join drops.
            List<int> produtoIds = util.getColumnDistinct<int>(produtos.Columns["id"]);

            /*BUSCA NCMs*/

            List<int> ncmIds = util.getColumnDistinct<int>(produtos.Columns["ncmId"]);
            // Local NCMs with ex = 0 are used first. Their ncm column is renamed to id so local
            // and remote rows share the join key.
            DataTable localNcms = BD.select("select * from ncm where ex = 0 and ncm in " + util.getIDs(ncmIds));
            List<int> localNcmIds = util.getColumnDistinct<int>(localNcms.Columns["ncm"]);
            localNcms.Columns["ncm"].ColumnName = "id";

            // Only NCMs missing locally are requested, padded to 8 digits, so 2202100 is sent as
            // "02202100".
            List<string> remoteNcmIds = ncmIds.Where(ncm => !localNcmIds.Contains(ncm)).Select(ncm => ncm.ToString().PadLeft(8, '0')).ToList();
            DataTable remoteNcms;
            if (remoteNcmIds.Count > 0)
            {
                remoteNcms = await api.GetNcms(token, remoteNcmIds);
            }
            else
            {
                remoteNcms = new DataTable();
            }

            // Remote and local rows are merged. If neither source yields a row, CopyToDataTable
            // throws InvalidOperationException.
            DataTable ncms = remoteNcms
                .AsEnumerable()
                .Union(localNcms.AsEnumerable())
                .CopyToDataTable();

            // Joined NCM columns appear under the "n." prefix, which the rename keys such as
            // "n.id" rely on. Any product id absent after the join aborts the whole sync with
            // those ids listed, so no partial page is returned.
            DataTable joinNcm = util.JoinDataTable(produtos, ncms, "ncmId", "id", "n.");
            List<int> produtoIdsJoinNcm = util.getColumnDistinct<int>(joinNcm.Columns["id"]);
            List<int> missingProdutoIdsJoinNcm = produtoIds.Where(id => !produtoIdsJoinNcm.Contains(id)).ToList();
            if (missingProdutoIdsJoinNcm.Count() > 0)
            {
                throw new Exception("Erro ao recuperar NCMs. Verifique os produtos com ids " + util.getIDs(missingProdutoIdsJoinNcm));
            }

            /*BUSCA IMPOSTOS*/

            List<object> impostoIds = util.getColumnDistinct<object>(produtos.Columns["impostoId"]);
            // Taxes are fetched only for the impostoIds in use, joined under "i." and checked the
            // same way.
            DataTable impostos = await api.GetImpostos(token, loja, impostoIds);

            DataTable joinImp = util.JoinDataTable(joinNcm, impostos, "impostoId", "id", "i.");
            List<int> produtoIdsJoinImp = util.getColumnDistinct<int>(joinImp.Columns["id"]);
            List<int> missingProdutoIdsJoinImp = produtoIds.Where(id => !produtoIdsJoinImp.Contains(id)).ToList();
            if (missingProdutoIdsJoinImp.Count() > 0)
            {
                throw new Exception("Erro ao recuperar Impostos. Verifique os produtos com ids " + util.getIDs(missingProdutoIdsJoinImp));
            }

            /*BUSCA UNIDADES*/

            List<object> unidadeIds = util.getColumnDistinct<object>(produtos.Columns["unidadeId"]);
            // Units are joined under "u.", so the unit name reaches uni_prod through the "u.nome"
            // key.
            DataTable unidades = await api.GetUnidades(token, loja, unidadeIds);

            DataTable joinUnidade = util.JoinDataTable(joinImp, unidades, "unidadeId", "id", "u.");
            List<int> produtoIdsJoinUni = util.getColumnDistinct<int>(joinUnidade.Columns["id"]);
            List<int> missingProdutoIdsJoinUni = produtoIds.Where(id => !produtoIdsJoinUni.Contains(id)).ToList();
            if (missingProdutoIdsJoinUni.Count() > 0)
            {
                throw new Exception("Erro ao recuperar Unidades. Verifique os produtos com ids " + util.getIDs(missingProdutoIdsJoinUni));
            }

            // The result carries product columns plus the prefixed columns of all three joins.
            return joinUnidade;
        }
        /// <summary>
        /// Uses the data property, so it does nothing until data is set, and expects a cod_prod
        /// column there. Downloads of every row with a non-empty fotoUrl run concurrently.
        /// </summary>
        public async Task syncImages()
        {
            if (this.data == null)
            {
                return;
            }


            Util.DiretorioCria(Configuracao.pathData + @"\Imagens\Produtos");
            await Task.WhenAll(this.data.AsEnumerable()
                .Where(r => !util.CellIsNull(r["fotoUrl"], true))
                .Select(r => this.syncImage(r)));
        }
        /// <summary>
        /// Each file is saved under the product's cod_prod with no extension, replacing the
        /// previous image. Errors are logged per image, so one failure neither stops the others nor
        /// faults WhenAll.
        /// </summary>
        private async Task syncImage(DataRow row)
        {
            try
            {
                string url = row["fotoUrl"].ToString();
                string dest = Configuracao.pathData + @"\Imagens\Produtos\" + row["cod_prod"]?.ToString();
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    await client.DownloadFileTaskAsync(new Uri(url), dest);
                }
            }
            catch (Exception ex)
            {
                Log.Append("LOG SINC", "produtos imagens.txt", ex);
            }
        }
        /// <summary>
        /// The cloud id lands in nuvemId, which delete and loadRelation use. Keys with n., i. and
        /// u. pull values from the joined tables.
        /// </summary>
        public override Dictionary<string, string> getColumnsRename()
        {
            return new Dictionary<string, string>()
            {
                { "id", "nuvemId" },
                { "cod_prod", "cod_prod" },
                { "cod_aux", "cod_aux" },
                { "unidadeId", "cod_uni" },
                { "cod_emb", "cod_emb" },
                { "cod_forn", "cod_forn" },
                { "grupoId", "id_grupo" },
                { "impressoraId", "imp_prod" },
                { "dt_cad_prod", "dt_cad_prod" },
                { "dt_alt_prod", "dt_alt_prod" },
                { "u.nome", "uni_prod" },
                { "dias_vld_prod", "dias_vld_prod" },
                { "qtd_min_prod", "qtd_min_prod" },
                { "desc_prod", "desc_prod" },
                { "desc_final_prod", "desc_final_prod" },
                { "tam_emb_prod", "tam_emb_prod" },
                { "slct_emb_prod", "slct_emb_prod" },
                { "preco_cst_prod", "preco_cst_prod" },
                { "preco_vnd_prod", "preco_vnd_prod" },
                { "preco_vnd2_prod", "preco_vnd2_prod" },
                { "preco_vnd3_prod", "preco_vnd3_prod" },
                { "preco_vnd4_prod", "preco_vnd4_prod" },
                { "dsct_max_prod", "dsct_max_prod" },
                { "stt_prod", "stt_prod" },
                { "balanca_prod", "balanca_prod" },
                { "paga_servico_prod", "paga_servico_prod" },
                { "adicional", "adicional" },
                { "materia_prima_prod", "materia_prima_prod" },
                { "ingredientes_prod", "ingredientes_prod" },
                { "comissao_prod", "comissao_prod" },
                { "qtd_min_tab2", "qtd_min_tab2" },
                { "qtd_min_tab3", "qtd_min_tab3" },
                { "qtd_min_tab4", "qtd_min_tab4" },
                { "promocao_de", "promocao_de" },
                { "promocao_ate", "promocao_ate" },
                { "promocao_desconto", "promocao_desconto" },
                { "dia_segunda", "dia_segunda" },
                { "dia_terca", "dia_terca" },
                { "dia_quarta", "dia_quarta" },
                { "dia_quinta", "dia_quinta" },
                { "dia_sexta", "dia_sexta" },
                { "dia_sabado", "dia_sabado" },
                { "dia_domingo", "dia_domingo" },
                { "promocao_todas_condicoes", "promocao_todas_condicoes" },
                { "cor", "cor" },
                { "ordem", "ordem" },
                { "combo", "combo" },
                { "n.id", "ncm_codigo" },
                { "n.estadual", "ncm_alq_estadual" },
                { "n.nacional", "ncm_alq_federal" },
                { "i.id", "impostoId" },
                { "i.icms_cst", "icms_cst" },
                { "i.icms_alq", "icms_alq" },
                { "i.icms_st_mva", "icms_st_mva" },
                { "i.icms_red_bc", "icms_red_bc" },
                { "i.ipi_cst", "ipi_cst" },
                { "i.ipi_alq", "ipi_alq" },
                { "i.pis_cst", "pis_cst" },
                { "i.pis_alq", "pis_alq" },
                { "i.cofins_cst", "cofins_cst" },
                { "i.cofins_alq", "cofins_alq" },
                { "i.cfop_estadual", "cfop_estadual" },
                { "i.cfop_federal", "cfop_federal" },
                { "cestId", "cest" },
                { "class_sped", "class_sped" },
                { "icms_origem", "icms_origem" },
                { "codigo_anp", "codigo_anp" },
                { "codigo_beneficio", "codigo_beneficio" },
                { "ind_escala", "ind_escala" },
                { "cnpj_fab", "cnpj_fab" }
            };
        }

        /// <summary>
        /// Filled on the first loadRelation call and only read afterwards, so products inserted
        /// later in this instance's life are not in it.
        /// </summary>
        private Dictionary<long, long> nuvemIdCodProd = null;
        public override Dictionary<long, long> loadRelation()
        {
            if (this.nuvemIdCodProd == null)
            {
                DataTable dt = BD.select("select nuvemId, cod_prod from produto where nuvemId is not null order by nuvemId");
                this.nuvemIdCodProd = new Dictionary<long, long>();
                foreach (DataRow row in dt.Rows)
                {
                    long nuvemId = Convert.ToInt64(row[0]);
                    long cod_prod = Convert.ToInt64(row[1]);

                    // When nuvemId repeats, the first row returned wins. The query orders only by
                    // nuvemId, so which cod_prod that is is not fixed.
                    if (!this.nuvemIdCodProd.ContainsKey(nuvemId))
                    {
                        this.nuvemIdCodProd.Add(nuvemId, cod_prod);
                    }
                }
            }
            return this.nuvemIdCodProd;
        }

        /// <summary>
        /// Adds a zero-stock estoque row for every product in the table that lacks one, whatever
        /// dataPage holds.
        /// </summary>
        public override string posInsert(DataTable dataPage)
        {
            return "INSERT INTO estoque (cod_prod, estoque_prod, dt_vnd_prod) SELECT p.cod_prod, 0, null FROM produto p LEFT JOIN estoque e ON p.cod_prod = e.cod_prod WHERE e.cod_prod IS NULL";
        }

        /// <summary>
        /// Combo links, question links and stock are removed through a subquery on nuvemId before
        /// the product row, all in one string.
        /// </summary>
        public override string delete(string id)
        {
            string value = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(id) + "'";
            return
                "delete from produto_combo where cod_prod_combo = (select cod_prod from produto where nuvemId = " + value + ");" +
                "delete from produto_combo where cod_prod_item = (select cod_prod from produto where nuvemId = " + value + ");" +
                "delete from produto_perguntas where cod_prod = (select cod_prod from produto where nuvemId = " + value + ");" +
                "delete from estoque where cod_prod = (select cod_prod from produto where nuvemId = " + value + ");" +
                "delete from produto where nuvemId = " + value + ";";
        }

        /// <summary>
        /// cod_forn is always set to 1 by sync. Excluding it from the update keeps the supplier
        /// already stored on an existing product.
        /// </summary>
        public override string[] getForbiddenOnDuplicate()
        {
            return new string[] {
                "cod_forn"
            };
        }
    }
}
