/*
 * Gathers maintenance, export and setup handlers for the parameters screen. A customer audit
 * replays each customer's movement rows and flags any row whose stored balance differs from the
 * recomputed running balance. An export writes products, questions and delivery neighbourhoods to
 * CSV files. Other handlers test order integrations and manage the machine and printer lists.
 * Those list handlers share the form's maquinas and impressoras collections and its Maquina and
 * Impressora selections. The selection handlers set these before loading config, and later actions
 * such as delete act on whatever is currently selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Utils;
using CTRL;
using System.IO;
using AForge.Video.DirectShow;
using AForge.Video;
using System.Net.Sockets;
using System.Diagnostics;
using AcessoBD;
using CustomControls;
using BrightIdeasSoftware;
using BLL;
using Integrador;
using iFood;
using System.Xml.Linq;

namespace Telas
{
    public partial class frmParametros : FormCustom
    {
        /// <summary>
        /// Audits every customer in lstCorrenstistas and keeps only those with a mismatch. q saves
        /// the starting count so the final message can report errors out of the total.
        /// </summary>
        private void btnCorrentistaTodos_Click(object sender, EventArgs e)
        {
            int q = lstCorrenstistas.Items.Count;
            // The index advances only when an item is kept. RemoveAt shifts the next item into
            // position i, so advancing there would skip it. With A, B, C where B is clean: A is
            // kept (i becomes 1), B is removed so C moves to 1, and C is then checked at i = 1.
            for (int i = 0; i < lstCorrenstistas.Items.Count;)
            {
                if (varreCorrentista(lstCorrenstistas.Items[i].Text))
                {
                    lstCorrenstistas.Items[i++].BackColor = Color.DarkSalmon;
                } else
                {
                    lstCorrenstistas.Items.RemoveAt(i);
                }
            }
            // After the loop the list holds only flagged customers, so its count is the error
            // count.
            MessageBoxHelper.ShowAviso(string.Format("{0} erros de {1} clientes.", lstCorrenstistas.Items.Count, q));
        }

        /// <summary>
        /// Re-audits only the clicked customer and recolours it. Because varreCorrentista clears
        /// and refills lstCorrentistaMovimento, this also shows that customer's movement detail.
        /// </summary>
        private void lstCorrenstistas_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstCorrenstistas.SelectedItems.Count <= 0)
            {
                return;
            }
            int i = lstCorrenstistas.SelectedIndices[0];
            string cli = lstCorrenstistas.Items[i].Text;
            lstCorrenstistas.Items[i].BackColor = varreCorrentista(cli) ? Color.DarkSalmon : Color.White;
        }

        /// <summary>
        /// Replays one customer's movements and returns true when any stored balance (column 3)
        /// differs from the recomputed one. It clears lstCorrentistaMovimento first and then adds
        /// one row per checked movement, so the detail list always shows the last customer scanned.
        /// A code that does not parse as a number returns false and leaves the list empty.
        /// </summary>
        private bool varreCorrentista(string cli)
        {
            lstCorrentistaMovimento.Items.Clear();
            if (!long.TryParse(cli, out long codCli))
                return false;
            // The LEFT JOIN with IFNULL gives movements that have no payment rows a pago of 0.
            // Grouping by cod_mov gives one row per movement, and ORDER BY makes the replay follow
            // movement order. codCli is a parsed long, so only digits are interpolated.
            DataTable dt = clsAcessoDados.executar(
                $@"SELECT m.cod_mov, m.cod_tipo_mov, m.valor_movimento, m.valor1, m.dt_hr_rec, SUM(IFNULL(mm.valor, 0)) as pago from movimento m LEFT join movimento_moeda mm on m.cod_mov = mm.cod_mov where cod_tipo_mov in (2, 3, 6, 13) and dt_hr_rec > '2019-11-01' and cod_cli = {codCli} GROUP BY 1 ORDER BY cod_mov");
            bool erro = false;
            decimal saldo = 0;
            // The first movement is not checked; its stored balance seeds saldo and the row is
            // removed so the loop starts at the second. With no rows, saldo stays 0, the loop does
            // not run and the method returns false.
            if (dt.Rows.Count > 0)
            {
                saldo = Convert.ToDecimal(dt.Rows[0][3]);
                dt.Rows.RemoveAt(0);
            }

            foreach(DataRow dr in dt.Rows)
            {
                decimal tipo_mov = Convert.ToInt32(dr[1]), valor_movimento = Convert.ToDecimal(dr[2]), valorPago = Convert.ToDecimal(dr["pago"]);
                // Types 2 and 13 subtract the full movement value, while 3 and 6 add only the
                // amount actually paid. For example, saldo 100 after a type 2 of 30 becomes 70,
                // and a type 3 with pago 20 then makes it 90. The query already limits rows to
                // these four types.
                if (tipo_mov == 2 || tipo_mov == 13) saldo -= valor_movimento;
                else if (tipo_mov == 3 || tipo_mov == 6) saldo += valorPago;
                else throw new Exception($"Movimento tipo {tipo_mov} não implementado!");
                decimal valor_saldo = Convert.ToDecimal(dr[3]);

                ListViewItem i = new ListViewItem();
                i.Text = dr[0].ToString();
                i.SubItems.Add(tipo_mov.ToString());
                i.SubItems.Add(valor_movimento.ToString());
                i.SubItems.Add(valorPago.ToString());
                i.SubItems.Add(valor_saldo.ToString());
                // Sub-item 5 is an empty placeholder that is filled only on a mismatch.
                i.SubItems.Add(string.Empty);
                i.SubItems.Add(dr[4].ToString());

                // On a mismatch the row shows the difference and its ratio to the movement value.
                // For recomputed 70, stored 40 and movement 30: dif = 30, div = 1, shown as "30
                // x1". A zero movement value gives ratio 0 instead of dividing by zero.
                if (saldo != valor_saldo)
                {
                    decimal dif = saldo - valor_saldo;
                    decimal div = valor_movimento != 0 ? dif /valor_movimento : 0;
                    erro = true;
                    i.SubItems[5].Text = string.Format("{0} x{1}", dif, div);
                    // Resetting saldo to the stored value keeps one error from making every later
                    // row mismatch too.
                    saldo = valor_saldo;
                    i.BackColor = Color.DarkSalmon;
                }
                lstCorrentistaMovimento.Items.Add(i);
            }
            return erro;
        }


        /// <summary>
        /// Runs RemoveIdentacao for NF-e first, then for NFC-e on the configured cash register
        /// number. If the first call throws, the second does not run and the error is shown.
        /// </summary>
        private void btnNFeRemoverIdentacao_Click(object sender, EventArgs e)
        {
            try
            {
                new ControlerNFe().RemoveIdentacao();
                new ControlerNFCe(Configuracao.num_cx).RemoveIdentacao();
                MessageBoxHelper.ShowAviso("Notas fiscais alteradas com sucesso!");
            }
            catch(Exception ex) {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Writes three numbered CSV files into the Exportacao folder and then opens that folder.
        /// Products are reshaped first: columns are dropped, renamed and added, and printer
        /// settings are filled in per row.
        /// </summary>
        private void btnNuvemExportat_Click(object sender, EventArgs e)
        {
            // Buscar produtos

            DataTable produtos = clsAcessoDados.executar(@"select p.*, e.estoque_prod, g.nome as Grupo, g.android, g.categoria, g.remove_prod, g.cor as 'grupo_cor', g.ordem 'grupo_ordem' from produto p inner join grupo g on p.id_grupo = g.id inner join estoque e on p.cod_prod = e.cod_prod");
            // Each removed column must exist in the produto select, because the lookup and removal
            // are by name.
            produtos.Columns.Remove(produtos.Columns["desc_prod"]);
            produtos.Columns.Remove(produtos.Columns["nuvemId"]);
            produtos.Columns.Remove(produtos.Columns["ncm_alq_estadual"]);
            produtos.Columns.Remove(produtos.Columns["ncm_alq_federal"]);
            produtos.Columns.Remove(produtos.Columns["icms_origem"]);
            produtos.Columns.Remove(produtos.Columns["class_sped"]);
            produtos.Columns.Remove(produtos.Columns["st_prod"]);
            produtos.Columns.Remove(produtos.Columns["dt_cad_prod"]);
            produtos.Columns.Remove(produtos.Columns["dt_alt_prod"]);
            produtos.Columns.Remove(produtos.Columns["desc_grade_prod"]);
            produtos.Columns.Remove(produtos.Columns["grade_cod_prod"]);
            produtos.Columns.Remove(produtos.Columns["grade_raiz_prod"]);
            produtos.Columns.Remove(produtos.Columns["grade_filho_prod"]);
            produtos.Columns.Remove(produtos.Columns["id_grupo"]);
            produtos.Columns.Remove(produtos.Columns["cod_uni"]);
            produtos.Columns.Remove(produtos.Columns["cod_emb"]);
            produtos.Columns.Remove(produtos.Columns["cod_forn"]);
            produtos.Columns.Remove(produtos.Columns["slct_emb_prod"]);
            // Renames run after the removals. desc_final_prod can take the name desc_prod only
            // because the original desc_prod is already gone. Renaming promocao_de to promo_de
            // frees that name, so a new promocao_de column can hold the UTC-converted value.
            produtos.Columns["uni_prod"].ColumnName = "Unidade";
            produtos.Columns["desc_final_prod"].ColumnName = "desc_prod";
            produtos.Columns["ncm_codigo"].ColumnName = "ncmId";
            produtos.Columns["promocao_de"].ColumnName = "promo_de";
            produtos.Columns["promocao_ate"].ColumnName = "promo_ate";

            // Columns added with only a name are string columns, and they start empty on every
            // row.
            produtos.Columns.Add("appDelivery");
            produtos.Columns.Add("promocao_de");
            produtos.Columns.Add("promocao_ate");
            produtos.Columns.Add("impressora");
            produtos.Columns.Add("modelo");
            produtos.Columns.Add("endereco");
            produtos.Columns.Add("velocidade");
            produtos.Columns.Add("raw");
            produtos.Columns.Add("cortaPapel");
            produtos.Columns.Add("abreGaveta");
            produtos.Columns.Add("beep");
            produtos.Columns.Add("colunas");
            produtos.Columns.Add("colunasCondensado");
            produtos.Columns.Add("linhasPular");
            produtos.Columns.Add("impressoraReplica");

            // Atualiza dados que não são da tabela produto
            DataTable impressoras = configDAO.getConfigImpressoras();
            foreach (DataRow dr in produtos.Rows)
            {
                object value = dr["imp_prod"];
                // Only products with a positive numeric imp_prod get printer fields. The matching
                // printer row is found by its numero column, read as Int16. getParamsImpressora
                // splits its desc_param into a positional array, and the assignments below map
                // those positions to named columns out of order, for example raw from 13 and
                // colunas from 4.
                if (!util.CellIsNull(value) && Int32.TryParse(value.ToString(), out int val) && val > 0)
                {
                    DataRow imp = impressoras.AsEnumerable().FirstOrDefault(r => r.Field<Int16>("numero") == val);
                    if (imp != null)
                    {
                        object[] impConfig = Configuracao.getParamsImpressora(imp["desc_param"].ToString());
                        dr["impressora"] = impConfig[0];
                        dr["modelo"] = impConfig[1];
                        dr["endereco"] = impConfig[2];
                        dr["velocidade"] = impConfig[3];
                        dr["raw"] = impConfig[13];
                        dr["cortaPapel"] = impConfig[9];
                        dr["abreGaveta"] = impConfig[10];
                        dr["beep"] = impConfig[12];
                        dr["colunas"] = impConfig[4];
                        dr["colunasCondensado"] = impConfig[11];
                        dr["linhasPular"] = impConfig[5];
                        dr["impressoraReplica"] = impConfig[8];
                    }
                }
                // Both colours go through getColor with "#FFEECC" as the second argument and are
                // written back as hex.
                dr["cor"] = util.ColorToHex(util.getColor(dr["cor"].ToString(), "#FFEECC"));
                dr["grupo_cor"] = util.ColorToHex(util.getColor(dr["grupo_cor"].ToString(), "#FFEECC"));
                dr["promocao_de"] = util.ConvertToUTC(dr["promo_de"]);
                dr["promocao_ate"] = util.ConvertToUTC(dr["promo_ate"]);
            }
            // These helper columns are dropped after the loop because their values now live in the
            // export columns.
            produtos.Columns.Remove(produtos.Columns["imp_prod"]);
            produtos.Columns.Remove(produtos.Columns["promo_de"]);
            produtos.Columns.Remove(produtos.Columns["promo_ate"]);

            // Gerar planilha
            string directory = "Exportacao";
            Util.DiretorioCria(directory);
            ExportToExcel.saveCSV(produtos, $"{directory}\\1 produtos.csv");

            // Buscar perguntas

            DataTable perguntas = clsAcessoDados.executar(@"select p.id, p.descricao, p.qtd_min, p.qtd_max, p.repetir_resposta, r.cod_prod, r.nome, r.descricao, r.valor, '' as produtos from perguntas p inner join perguntas_respostas r on p.id = r.id_pergunta;");
            DataTable perguntasProdutos = clsAcessoDados.executar(@"SELECT * FROM produto_perguntas");
            foreach(DataRow dr in perguntas.Rows)
            {
                // Finds the products linked to this row's question by comparing ids as strings,
                // then joins their codes with commas. A question with no links gets an empty
                // string. Since every answer has its own row, the same list repeats on each answer
                // row of a question.
                List<string> prods = perguntasProdutos.AsEnumerable().Where(v => v.Field<object>("id_pergunta").ToString() == dr["id"].ToString()).Select(v => v.Field<object>("cod_prod").ToString()).ToList();
                dr["produtos"] = string.Join(",", prods);
            }
            ExportToExcel.saveCSV(perguntas, $"{directory}\\2 perguntas.csv");

            // Buscar bairros

            DataTable entregaTaxa = clsAcessoDados.executar(@"SELECT bairro as Bairro, 1 as Entrega, null as Distancia, valor as Valor, 30 as Minutos FROM bairros");
            ExportToExcel.saveCSV(entregaTaxa, $"{directory}\\3 bairros.csv");

            CustomControls.Util.Abre(directory);
        }

        private async void btnIntegrdorJson_Click(object sender, EventArgs e)
        {
            try
            {
                // The input is routed by length: under 10 characters is treated as a weltalor
                // order id, under 50 as an iFood order id, anything longer as a file path or raw
                // JSON.
                if (txtIntegradorJson.Text.Length < 10)
                {
                    await new weltalorController().TesteOrderById(txtIntegradorJson.Text);
                    return;
                }
                else if (txtIntegradorJson.Text.Length < 50)
                {
                    await new iFoodController().TesteOrderById(txtIntegradorJson.Text);
                    return;
                }
                // The text is checked first as an existing file path; otherwise it is taken as the
                // JSON itself.
                Order m_order = new Order();
                if (File.Exists(txtIntegradorJson.Text))
                    m_order.json = File.ReadAllText(txtIntegradorJson.Text);
                else
                    m_order.json = txtIntegradorJson.Text;
                util.JSONpopulate(m_order.json, m_order);
                itegradorController controller;
                // An order whose JSON fills no id is handled as a weltalor order; any id sends it
                // to iFood.
                if (string.IsNullOrEmpty(m_order.id))
                    controller = new weltalorController();
                else
                    controller = new iFoodController();
                controller.TestOrderByJSON(m_order);
                // The box is cleared only after a JSON test. The two id paths return early and
                // keep the text.
                txtIntegradorJson.Clear();
            }catch(Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Builds the receipt header from the logged-in user's record, one line each for name,
        /// phone, CPF/CNPJ, street and city, separated by CRLF.
        /// </summary>
        private void btnCabecalhoPadrao_Click(object sender, EventArgs e)
        {
            txtCupomCabecalho.Text =
                Configuracao.objUser.Nome_cli + "\r\n" +
                BLL.util.FormataTelefone(Configuracao.objUser.Tel_cli) + "\r\n" +
                BLL.util.formataCNPJ_CPF(Configuracao.objUser.Cpf_cli) + "\r\n" +
                Configuracao.objUser.Endereco_cli + ", " + Configuracao.objUser.Num_end_cli + "\r\n" +
                Configuracao.objUser.Bairro_cli + ", " + Configuracao.objUser.Cidade_cli + " - " + Configuracao.objUser.Estado_cli + " CEP " + Configuracao.objUser.Cep_cli;
        }

        #region impressoras

        /// <summary>
        /// With no argument it finds the machine whose Mac matches this computer's MAC; with one,
        /// it looks up by Numero, so the result is the instance from maquinas. Maquina is
        /// reassigned only when the reference differs. If nothing is found it returns null and
        /// Maquina is unchanged.
        /// </summary>
        private maquina SelecionaPC(maquina maq = null)
        {
            maquina pc = maq == null ? maquinas.FirstOrDefault(m => m.Mac == Configuracao.macAdress) : maquinas.FirstOrDefault(m => m.Numero == maq.Numero);
            if (pc != null && pc != Maquina)
                Maquina = pc;
            return pc;
        }
        private void btnEncontraEssePC_Click(object sender, EventArgs e)
        {
            if (SelecionaPC() == null)
                MessageBoxHelper.ShowAviso("PC não encontrado com o MAC: " + Configuracao.macAdress);
        }

        /// <summary>
        /// Draws column 0 as a card. Machines flagged Duplicado get a marked title and the error
        /// flag, so they stand out in the list.
        /// </summary>
        private void lstPC_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                maquina imp = (maquina)e.Model;
                NamedDescriptionDecoration decoration = new NamedDescriptionDecoration();
                decoration.Title = (imp.Duplicado ? "* Duplicado *\r\n" : string.Empty) + string.Format("PC: {0}", imp.Numero);
                decoration.Description = $"MAC: {imp.Mac}\r\nNome: {imp.Nome}";
                decoration.row = e.RowIndex;
                decoration.error = imp.Duplicado;
                e.SubItem.Decoration = decoration;
            }
        }

        /// <summary>
        /// A null selection returns early, so clearing the selection keeps the previous Maquina and
        /// its loaded config.
        /// </summary>
        private void lstPC_SelectionChanged(object sender, EventArgs e)
        {
            if (lstPC.SelectedObject == null)
            {
                return;
            }
            Maquina = (BLL.maquina)lstPC.SelectedObject;
            setConfigMaquina(configDAO.getConfigMaquina(Maquina.Numero));
        }

        /// <summary>
        /// The new machine number is the highest existing number plus one, or 1 when the list is
        /// empty. The cash register number and comanda text boxes are cleared before GravarPC runs,
        /// and the list is then reloaded from storage.
        /// </summary>
        private void btnDuplicaPC_Click(object sender, EventArgs e)
        {
            try
            {
                int numero = maquinas.Count == 0 ? 1 : maquinas.Select(m => m.Numero).Max() + 1;
                maquina pc = new maquina("", numero.ToString(), "", "");
                txtCaixaNumero.Clear();
                txtCaixaComanda.Clear();
                GravarPC(pc);
                loadMaquinas();
                MessageBoxHelper.ShowAviso("PC duplicado com sucesso!\r\n\r\nAtenção: alguns paramêtros devem estar ativados em um único PC:\r\n\r\nSAT em fila\r\nWeltalor de bolso\r\nIntegrador de pedidos\r\nTecladinho");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Deletes the config by the number of the currently selected Maquina, then reloads the
        /// list.
        /// </summary>
        private void btnExcluir_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Confirma a exclusão do PC?", "Confirma?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            configDAO.deletaConfigMaquina(Maquina.Numero);
            loadMaquinas();
        }

        /// <summary>
        /// Which tab is showing decides whether a machine or a printer is created. Both use the
        /// next number (max + 1, or 1 when empty). They are only added to the in-memory list and
        /// selected here; nothing is written.
        /// </summary>
        private void btnNovo_Click(object sender, EventArgs e)
        {
            try
            {
                if (tabControl1.SelectedTab == tabMaquinas)
                {
                    int numero = maquinas.Count == 0 ? 1 : maquinas.Select(m => m.Numero).Max() + 1;
                    maquina pc = new maquina("", numero.ToString(), "", "");
                    maquinas.Add(pc);
                    lstPC.SetObjects(maquinas);
                    Maquina = pc;
                } else
                {
                    int numero = impressoras.Count == 0 ? 1 : impressoras.Select(m => m.Numero).Max() + 1;
                    BLL.imp imp = new BLL.imp(numero.ToString(), 3.ToString(), "   ");
                    impressoras.Add(imp);
                    lstImp.SetObjects(impressoras);
                    Impressora = imp;
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Draws column 0 of the printer list as a card with number, name and address.
        /// </summary>
        private void lstImp_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                BLL.imp imp = (BLL.imp)e.Model;
                NamedDescriptionDecoration decoration = new NamedDescriptionDecoration();
                decoration.Title = string.Format("IMP: {0}", imp.Numero);
                decoration.Description = $"Nome: {imp.Nome}\r\nEnd: {imp.Endereco}";
                decoration.row = e.RowIndex;
                e.SubItem.Decoration = decoration;
            }
        }

        /// <summary>
        /// The delete button is enabled only once a printer has been selected.
        /// </summary>
        private void lstImp_SelectionChanged(object sender, EventArgs e)
        {
            if (lstImp.SelectedObject == null) {
                return;
            }
            btnExcluirImp.Enabled = true;
            Impressora = (BLL.imp)lstImp.SelectedObject;
            setConfigImpressora();
        }

        private void cbEtiquetaDigitos_SelectedIndexChanged(object sender, EventArgs e)
        {
            setEtiquetaImage();
        }

        private void rdPDVEtiquetaPeso_CheckedChanged(object sender, EventArgs e)
        {
            setEtiquetaImage();
        }
        private void rdPDVEtiquetaPreco_CheckedChanged(object sender, EventArgs e)
        {
            setEtiquetaImage();
        }

        /// <summary>
        /// Shows at most one of six sample images, chosen by digit option and by whether the price
        /// or weight radio is checked. Index 2 with price shows pbPreco5; index 0 hides all six.
        /// </summary>
        private void setEtiquetaImage() {
            pbPreco4.Visible = cbEtiquetaDigitos.SelectedIndex == 1 && rdPDVEtiquetaPreco.Checked;
            pbPreco5.Visible = cbEtiquetaDigitos.SelectedIndex == 2 && rdPDVEtiquetaPreco.Checked;
            pbPreco6.Visible = cbEtiquetaDigitos.SelectedIndex == 3 && rdPDVEtiquetaPreco.Checked;
            pbPeso4.Visible = cbEtiquetaDigitos.SelectedIndex == 1 && rdPDVEtiquetaPeso.Checked;
            pbPeso5.Visible = cbEtiquetaDigitos.SelectedIndex == 2 && rdPDVEtiquetaPeso.Checked;
            pbPeso6.Visible = cbEtiquetaDigitos.SelectedIndex == 3 && rdPDVEtiquetaPeso.Checked;
        }

        /// <summary>
        /// Removes the printer by writing an empty string under its number with type 3, not by
        /// deleting a row. The cupom printer list is then reloaded.
        /// </summary>
        private void btnExcluirImp_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Confirma a exclusão da impressora?", "Confirma?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            configDAO.gravaConfigMaquina(Impressora.Numero, 3, string.Empty);
            CarregaImpressorasCupom();
        }

        #endregion

        /// <summary>
        /// Prints a test page through the GPOS700 printer setup with Save enabled. Any failure is
        /// shown in an error box.
        /// </summary>
        private void btnImprimirTestePOS_Click(object sender, EventArgs e)
        {
            try
            {
                Perifericos.ImpressoraImage printer = Perifericos.ImpressoraImage.GPOS700();
                printer.Save = true;
                printer.paginaTeste();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Once this empty handler is wired to the grid's DataError event, cell data errors are
        /// swallowed and the grid shows no default error dialog.
        /// </summary>
        private void dtgTerminais_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void txtCST_TextChanged(object sender, EventArgs e)
        {
            rtc_CST_CClassTrib_changed();
        }
        private void txtCClassTrib_TextChanged(object sender, EventArgs e)
        {
            rtc_CST_CClassTrib_changed();
        }
        /// <summary>
        /// Both text boxes call this on every change. A failed lookup puts the exception message in
        /// the label instead of propagating, so partly typed codes just show the error text.
        /// </summary>
        private void rtc_CST_CClassTrib_changed() {
            try
            {
                ClassificacoesTributarias classTrib = RTC.getCClassTrib(txtCST.Text, txtCClassTrib.Text);
                lblClassTrib.Text = classTrib.NomeClassTrib;
            } catch (Exception ex)
            {
                lblClassTrib.Text = ex.Message;
            }
        }

        private async void btnTestarChatbot_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the async test runs, which blocks re-entry. The
            // finally block re-enables it after success or failure. Login must finish before the
            // test message is sent.
            btnTestarChatbot.Enabled = false;
            try
            {
                weltalorAPI api = new weltalorAPI();
                await api.Login();
                await api.SendMessageTest();
                MessageBox.Show("Teste do WhatsApp realizado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                btnTestarChatbot.Enabled = true;
            }
        }

        /// <summary>
        /// Disposes the designer's component container when called from Dispose, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
