/*
 * Imports spreadsheet rows from a grid into product records, either inserting new products or
 * updating the prices and tax fields of existing ones. The constructor gives the base form the
 * list of model columns and two layouts, and loads the default supplier, packaging, group and NCM
 * used when cells are empty. Before saving, before_gravar adjusts raw data in migration mode and
 * turns group names into group ids. verificaUpdate loads the products whose codes already exist,
 * and cadastrar then updates one of those cached products or builds and inserts a new product with
 * its fiscal record. configuraColunas picks the header layout for the selected configuration.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelasComuns;

namespace Telas
{
    /// <summary>
    /// Import form for products, built on the generic spreadsheet import form and filling in its
    /// hooks for layouts, update detection and saving.
    /// </summary>
    internal class frmFromExcelProduto : frmFromExcel
    {
        /// <summary>
        /// The indexes passed to getValueFromModel match positions in this list: 0 is Código, 5 is
        /// Grupo, 8 to 11 are the four sale prices, 29 to 39 are the tax fields ending with NCM at
        /// 38 and CEST at 39, and 40 is Materia Prima.
        /// </summary>
        public frmFromExcelProduto() : base(new object[,]
        {
            { "Código", -1 },
            { "Código Auxiliar", -1},
            { "Cod uni", -1},
            { "Cod emb", -1},
            { "Cod forn", -1},
            { "Grupo", -1},
            { "Dias validade", -1},
            { "R$ Custo", -1},
            { "R$ Venda 1", -1},
            { "R$ Venda 2", -1},
            { "R$ Venda 3", -1},
            { "R$ Venda 4", -1},
            { "Desconto Max", -1},
            { "Quantidade Min", -1},
            { "Data Cad", -1},
            { "Data Alt", -1},
            { "Tamanho Emb", -1},
            { "Descrição", -1},
            { "Select Emb", -1},
            { "Impressora", -1},
            { "ST ECF", -1},
            { "Unidade", -1},
            { "Status", -1},
            { "Balanca", -1},
            { "Paga Servico", -1},
            { "Adicional", -1},
            { "Estoque", -1},
            { "Ingredientes", -1},
            { " --", -1},
            { "ICMS Origem", -1 },
            { "ICMS CST", -1},
            { "ICMS ALQ", -1},
            { "PIS CST", -1},
            { "PIS ALQ", -1},
            { "COFINS CST", -1},
            { "COFINS ALQ", -1},
            { "CFOP Estadual", -1},
            { "CFOP Federal", -1},
            { "NCM", -1},
            { "CEST", -1},
            { "Materia Prima", -1},
        }, new string[] { "Planilha padrão", "Migra Produto" })
        {
            // Loading the defaults can fail, for example when getNCM finds no matching NCM. The
            // error is shown to the user, but the form is still created, and any default not yet
            // assigned stays null.
            try
            {
                // Used as the default supplier when a row leaves Cod forn empty.
                objForn = Configuracao.objUser;
                objEmb = AcessoBD.produtoDAO.embalagemPadrao();
                objGrupo = AcessoBD.produtoDAO.grupoPadrao();
                // getNCM throws if this code is not in the database, so this NCM is the default
                // only when it exists.
                objNCM = getNCM("22011000");
            }
            catch (Exception ex)
            {
                ReportaUsuario.Show(ex);
            }
        }
        /// <summary>
        /// These defaults are read only by the insert branch of cadastrar, and only when the
        /// matching cell is empty.
        /// </summary>
        private BLL.cliente objForn;
        private BLL.embalagem objEmb;
        private BLL.grupo objGrupo;
        private BLL.ncm objNCM;
        /// <summary>
        /// Filled by verificaUpdate. cadastrar removes each product from it once that product is
        /// updated, so if a code appears in a second row, that row finds no match and nothing is
        /// done for it.
        /// </summary>
        private List<BLL.produto> objProdutos;

        protected override void before_gravar()
        {
            // Index 1 of cbConfig is "Migra Produto", the layout returned by
            // configColunasMigracao.
            if(cbConfig.SelectedIndex == 1) //Se for migração de banco
            {
                // Skips the first and the last grid row. cadastrarGrupos uses the same range.
                for (int x = 1; x < dtgCSV.Rows.Count - 1; x++)
                {
                    // Works on raw grid column 7, which is the Cod forn position in the migration
                    // layout and not the model column 7 (R$ Custo). A code of 5 becomes 10005. A
                    // code of 1, 0, an empty cell or text becomes 1.
                    if (dtgCSV[7, x].Value != null && Int32.TryParse(dtgCSV[7, x].Value.ToString(), out int tipo) && tipo > 1)
                    {
                        dtgCSV[7, x].Value = tipo + 10000;
                    }
                    else
                    {
                        dtgCSV[7, x].Value = 1;
                    }
                }
            }
            // Runs in both layouts, so every row holds a group id or a numeric value before the
            // rows are saved.
            cadastrarGrupos();
        }

        /// <summary>
        /// Fetches all existing products for the grid's codes with a single query. Each one is
        /// marked for update, and the list is kept so that cadastrar can edit it without reading
        /// the database again.
        /// </summary>
        protected override void verificaUpdate()
        {
            objProdutos = AcessoBD.produtoDAO.retornaProdutos(getCodigos());
            foreach (BLL.produto pro in objProdutos)
            {
                setUpdate(pro.Cod_prod.ToString());
            }
        }

        /// <summary>
        /// l is the row being saved. update tells whether its code was marked by verificaUpdate.
        /// </summary>
        protected override void cadastrar(int l, bool update)
        {
            if (update)
            {
                // Looks for the cached product whose Cod_prod, as a string, equals the row's
                // Código. If none matches, the method ends without saving anything.
                for (int z = 0; z < objProdutos.Count; z++)
                {
                    if (getValueFromModel(0, l) == objProdutos[z].Cod_prod.ToString())
                    {
                        BLL.produto pro = objProdutos[z];

                        // Only cells that are not empty overwrite the stored value, so a blank
                        // cell keeps the current price. Convert.ToDecimal throws on text that is
                        // not a number, and the row fails.
                        if (getValueFromModel(8, l) != string.Empty)
                        {
                            pro.Preco_vnd_prod = Convert.ToDecimal(getValueFromModel(8, l));
                        }
                        if (getValueFromModel(9, l) != string.Empty)
                        {
                            pro.Preco_vnd2_prod = Convert.ToDecimal(getValueFromModel(9, l));
                        }
                        if (getValueFromModel(10, l) != string.Empty)
                        {
                            pro.Preco_vnd3_prod = Convert.ToDecimal(getValueFromModel(10, l));
                        }
                        if (getValueFromModel(11, l) != string.Empty)
                        {
                            pro.Preco_vnd4_prod = Convert.ToDecimal(getValueFromModel(11, l));
                        }

                        // The tax fields follow the same rule: a blank cell leaves the stored
                        // value alone.
                        if (getValueFromModel(29, l) != string.Empty)
                        {
                            pro.ObjFisco.ObjICMS.Origem = getValueFromModel(29, l);
                        }
                        if (getValueFromModel(30, l) != string.Empty)
                        {
                            pro.ObjFisco.ObjICMS.CST = getValueFromModel(30, l);
                        }
                        if (getValueFromModel(31, l) != string.Empty)
                        {
                            pro.ObjFisco.ObjICMS.PICMS = Convert.ToDecimal(getValueFromModel(31, l));
                        }
                        if (getValueFromModel(32, l) != string.Empty)
                        {
                            pro.ObjFisco.ObjPIS.CST = getValueFromModel(32, l);
                        }
                        if (getValueFromModel(33, l) != string.Empty)
                        {
                            pro.ObjFisco.ObjPIS.PPIS = Convert.ToDecimal(getValueFromModel(33, l));
                        }
                        if (getValueFromModel(34, l) != string.Empty)
                        {
                            pro.ObjFisco.ObjCOFINS.CST = getValueFromModel(34, l);
                        }
                        if (getValueFromModel(35, l) != string.Empty)
                        {
                            pro.ObjFisco.ObjCOFINS.PCOFINS = Convert.ToDecimal(getValueFromModel(35, l));
                        }
                        if (getValueFromModel(36, l) != string.Empty)
                        {
                            pro.ObjFisco.Cfop_estadual = getValueFromModel(36, l);
                        }
                        if (getValueFromModel(37, l) != string.Empty)
                        {
                            pro.ObjFisco.Cfop_federal = getValueFromModel(37, l);
                        }
                        if (getValueFromModel(38, l) != string.Empty)
                        {
                            // An NCM code that does not exist throws here, before the product is
                            // saved.
                            pro.ObjFisco.ObjNCM = getNCM(getValueFromModel(38, l));
                        }
                        if (getValueFromModel(39, l) != string.Empty)
                        {
                            pro.ObjFisco.ObjICMS.Cest = getValueFromModel(39, l);
                        }
                        
                        // Taxes are normalized after all overrides, so the validity check below
                        // sees the final values.
                        pro.ObjFisco.normalizaImposto(string.Empty);
                        if (pro.getCadastroValido())
                        {
                            AcessoBD.produtoDAO.Update(pro);
                        }
                        else
                        {
                            throw new Exception(pro.getMensagemCadastroInvalido());
                        }
                        // Removing the product shortens later searches and stops the same product
                        // from being updated twice.
                        objProdutos.RemoveAt(z);
                        return;
                    }
                }
            }
            else
            {
                // An empty NCM cell falls back to the NCM loaded in the constructor.
                BLL.ncm ncm = getValueFromModel(38, l) == string.Empty
                    ? objNCM
                    : getNCM(getValueFromModel(38, l));

                // The tax fields have no matching column in the model and are passed as empty
                // strings.
                BLL.fisco objFisco = new BLL.fisco(
                    ncm,
                    getValueFromModel(29, l), //Origem
                    getValueFromModel(30, l), //CST
                    getValueFromModel(31, l), //ALQ
                    string.Empty, // Perc_red_bc
                    string.Empty, //CST PIS/COFINS Entrada
                    getValueFromModel(39, l), // CEST
                    string.Empty, // Natureza Receita
                    string.Empty, //Extipi
                    getValueFromModel(32, l), //CST PIS
                    getValueFromModel(33, l), //PPIS
                    getValueFromModel(34, l), //CST COFINS
                    getValueFromModel(35, l), //PCOFINS
                    getValueFromModel(36, l), //Cfop Estadual
                    getValueFromModel(37, l), //Cfop Federal
                    string.Empty, // Custo Icms
                    string.Empty, // Custo Pis
                    string.Empty, // Custo Cofins
                    string.Empty // Custo Total
                );

                BLL.produto objProduto = new BLL.produto(
                    getValueFromModel(0, l), //Código
                    getValueFromModel(1, l), //Cod_aux
                    getValueFromModel(6, l), //Dias de validade
                    getValueFromModel(7, l), //Custo R$
                    getValueFromModel(8, l), //Preco venda R$
                    getValueFromModel(9, l), //Preco venda 2 R$
                    getValueFromModel(10, l), //Preco venda 3 R$
                    getValueFromModel(11, l), //Preco venda 4 R$
                    getValueFromModel(12, l), //Desconto máximo
                    getValueFromModel(13, l), //Quantidade mínima
                    getValueFromModel(14, l), //Data cadastro
                    getValueFromModel(15, l), //Data alteração
                    getValueFromModel(16, l), //Tamanho Embalagem
                    getValueFromModel(17, l), //Descricao
                    getValueFromModel(18, l), //Selecionador de emb.
                    getValueFromModel(19, l), // Impressora
                    getValueFromModel(20, l), // Situação tributária ECF
                    getValueFromModel(21, l), //Unidade
                    getValueFromModel(22, l), // Status
                    getValueFromModel(23, l), // Balanca
                    getValueFromModel(24, l), //Paga servico
                    getValueFromModel(25, l), // Adicional
                    getValueFromModel(26, l), // Estoque
                    getValueFromModel(27, l), // Ingredientes
                    objFisco
                );

                //cod_uni
                //1 - Unidade(UN)
                //3 - Balança(KG)
                //4 - Litro(L)
                if (
                    getValueFromModel(2, l) != string.Empty &&
                    Int32.TryParse(getValueFromModel(2, l), out int cod_uni)
                )
                {
                    // If the cell is empty or not an integer, Cod_uni keeps whatever value the
                    // produto constructor gave it.
                    objProduto.Cod_uni = cod_uni;
                }

                // Packaging, supplier and group follow the same pattern: an empty cell uses the
                // default loaded in the constructor, and any other value becomes a new object
                // holding only its id.
                if (getValueFromModel(3, l) == string.Empty)
                {
                    objProduto.ObjEmbalagem = objEmb;
                }
                else
                {
                    // Convert.ToInt32 throws on text that is not an integer, and the row fails.
                    objProduto.ObjEmbalagem = new BLL.embalagem
                    {
                        Cod_emb = Convert.ToInt32(getValueFromModel(3, l))
                    };
                }

                if (getValueFromModel(4, l) == string.Empty)
                {
                    objProduto.ObjFornecedor = objForn;
                }
                else
                {
                    objProduto.ObjFornecedor = new BLL.cliente
                    {
                        Cod_cli = Convert.ToInt32(getValueFromModel(4, l))
                    };
                }

                // cadastrarGrupos has already replaced known and newly created group names with
                // ids. A name the user chose not to create is still text here, so Convert.ToInt32
                // throws for that row.
                if (getValueFromModel(5, l) == string.Empty)
                {
                    objProduto.ObjGrupo = objGrupo;
                }
                else
                {
                    objProduto.ObjGrupo = new BLL.grupo
                    {
                        Id = Convert.ToInt32(getValueFromModel(5, l))
                    };
                }
                // Materia Prima is model column 40, the last one in the constructor's list.
                objProduto.Materia_prima_prod = BLL.util.Boolean(getValueFromModel(40, l));

                // Every inserted product gets "00". The update branch leaves this field unchanged.
                objProduto.Class_sped = "00";
                objProduto.ObjFisco.normalizaImposto(objProduto.St_prod);
                // St_prod is filled from the ICMS CST only when it is still empty after
                // normalization.
                if (string.IsNullOrEmpty(objProduto.St_prod))
                {
                    // The CST is matched as a string. For example, "60" or "500" gives "F1", "41"
                    // gives "N1", and a CST such as "20" or an empty one falls to "01".
                    switch (objProduto.ObjFisco.ObjICMS.CST)
                    {
                        case "60":
                        case "500":
                            objProduto.St_prod = "F1";
                            break;
                        case "40":
                        case "103":
                        case "300":
                            objProduto.St_prod = "I1";
                            break;
                        case "41":
                        case "400":
                            objProduto.St_prod = "N1";
                            break;
                        default:
                            objProduto.St_prod = "01";
                            break;
                    }
                }

                // An invalid product is not inserted. The exception carries the product's own
                // message about what is invalid.
                if (objProduto.getCadastroValido())
                {
                    AcessoBD.produtoDAO.Insert(objProduto, frmLogin.ObjCliente);
                }
                else
                {
                    throw new Exception(objProduto.getMensagemCadastroInvalido());
                }
            }
        }

        /// <summary>
        /// Looks up an NCM by code and throws, with the code in the message, when none is found, so
        /// callers never get null.
        /// </summary>
        protected BLL.ncm getNCM(string codigo)
        {
            BLL.ncm objNCM = AcessoBD.produtoDAO.retornaNCM(codigo);
            if (objNCM == null)
            {
                throw new Exception($"NCM {codigo} não existe");
            }

            return objNCM;
        }

        /// <summary>
        /// tipo is the index of the layout chosen from the names given to the base constructor. Any
        /// index other than 0 or 1 returns null.
        /// </summary>
        protected override string[] configuraColunas(int tipo)
        {
            switch (tipo)
            {
                case 0:
                    return configColunasPlanilhaPadrao();
                case 1:
                    return configColunasMigracao();
                default:
                    return null;
            }
        }

        /// <summary>
        /// If the sheet has more than two rows and the first cell of row 1 is not an integer, row 1
        /// is taken as a row of type labels and removed. For example, a row 1 starting with "Texto"
        /// is dropped, and one starting with "123" is kept.
        /// </summary>
        private string[] configColunasPlanilhaPadrao()
        {
            //verifica se existe a segunda linha com os tipos de modelo de coluna
            if (
                dtgCSV.Rows.Count > 2 &&
                dtgCSV[0, 1].Value != null &&
                !Int64.TryParse(dtgCSV[0, 1].Value.ToString(), out _)
            )
            {
                //Se a segunda linha não conter um código, ela será removida
                dtgCSV.Rows.RemoveAt(1);
            }

            // Every cell in row 0 is set to " --", the same value the constructor uses for its
            // placeholder model column.
            for (int x = 0; x < dtgCSV.Columns.Count; x++)
            {
                dtgCSV[x, 0].Value = " --";
            }

            // The names are assigned by position to the spreadsheet's columns.
            return new string[] {
                "Código", "Código Auxiliar", "Descrição", "Grupo", "R$ Custo", "R$ Venda 1", "ICMS CST", "PIS CST", "COFINS CST", "CFOP Estadual", "NCM"
            };
        }

        /// <summary>
        /// Position matters here: each " --" takes up a source column that is not imported, so the
        /// named columns after it line up with the migration source.
        /// </summary>
        private string[] configColunasMigracao()
        {
            return new string[]{
                "Código", "Código Auxiliar", " --", " --", " --", //Vai em branco saltando as colunas Departamento, Fornecedor, Imagem
                "Cod uni", "Cod emb", "Cod forn",
                "Grupo", "Dias validade", "R$ Custo", //Margem de Lucro
                " --", //Icms vai em branco para pegar o novo modelo de ICMS
                "R$ Venda 1", "R$ Venda 2", "R$ Venda 3", "R$ Venda 4", "Desconto Max", "Quantidade Min",
                " --", //Entrada de Qtde Vai em branco pegando a 1 por padrão
                "Data Cad", "Data Alt", "Tamanho Emb", "Descrição",
                " --", //Loc Loja Vai em branco pois não é utilizado
                " --", // Localizacao vai em branco pois não é utilizado
                "Select Emb",
                " --", //FornecedorPadrao vai em branco pois não e utilizado
                "Impressora", "ST ECF", "Unidade", "Status", "Balanca", "Paga Servico", "Materia Prima", "NCM", "Estoque", "Ingredientes"
            };
        }

        /// <summary>
        /// Rewrites the Grupo column (model 5) from group names to group ids. Names are compared
        /// without regard to case. New names are created only if the user agrees.
        /// </summary>
        void cadastrarGrupos()
        {
            string nomeAtual;
            List<BLL.grupo> grupos = AcessoBD.grupoDAO.retornaGrupos();
            List<String> aCadastrar = new List<string>();

            // If a name is already in the database, that row and every later row with the same
            // name get the existing id. Once rewritten, those later rows hold a number, so
            // int.TryParse keeps them out of the creation list.
            for (int x = 1; x < dtgCSV.Rows.Count - 1; x++)
            {
                nomeAtual = getValueFromModel(5, x);
                BLL.grupo grupoAtual = grupos
                    .Where(i => i.Nome.ToLower() == nomeAtual.ToLower())
                    .FirstOrDefault();

                if (grupoAtual == null)
                {
                    // A name is queued only if it is not empty, is not already a number (so it is
                    // treated as an id), and is not already queued under any letter case.
                    // "Bebidas" and "BEBIDAS" therefore create a single group.
                    if (
                        !String.IsNullOrEmpty(nomeAtual) &&
                        !int.TryParse(nomeAtual, out int i) &&
                        aCadastrar
                            .Where(n => n.ToLower() == nomeAtual.ToLower())
                            .FirstOrDefault() == null
                    )
                    {
                        aCadastrar.Add(nomeAtual);
                    }
                }
                else
                {
                    //altera todos os grupos que é igual para o grupo do banco
                    for (int y = x; y < dtgCSV.Rows.Count - 1; y++)
                    {
                        if (getValueFromModel(5, y).ToLower() == nomeAtual.ToLower())
                        {
                            updateValueFromModel(5, y, grupoAtual.Id);
                        }
                    }
                }
            }

            // With nothing to create, the method returns without showing a dialog. If the user
            // answers No, the unknown names stay as text and cadastrar later fails on those rows.
            if (
                aCadastrar.Count == 0 ||
                MessageBox.Show(
                    $"Deseja cadastrar os grupos?\r\n{String.Join(", ", aCadastrar.ToArray())}",
                    "Pergunta",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                ) == DialogResult.No
            )
            {
                return;
            }

            // Groups are inserted one at a time, and each name's rows are rewritten right after
            // its insert.
            foreach (string grupo in aCadastrar)
            {
                BLL.grupo grupoAtual = new BLL.grupo(grupo);
                AcessoBD.grupoDAO.InsertPadrao(grupoAtual);

                //Atualiza todos os grupos que é igual para o grupo criado
                for (int x = 1; x < dtgCSV.Rows.Count - 1; x++)
                {
                    // Writes the grupoAtual.Id value read after InsertPadrao into each row whose
                    // name matches, ignoring case.
                    if (getValueFromModel(5, x).ToLower() == grupo.ToLower())
                    {
                        updateValueFromModel(5, x, grupoAtual.Id);
                    }
                }
            }
        }
    }
}
