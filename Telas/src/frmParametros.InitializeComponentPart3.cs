/*
 * Sets position, size, captions, list items and event handlers for the parameter form's controls.
 */
using System;
using System.Windows.Forms;
using CustomControls;

namespace Telas
{
    public partial class frmParametros : CustomControls.FormCustom
    {
		private void InitializeComponentPart3()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmParametros));
			this.btnCabecalhoPadrao.Name = "btnCabecalhoPadrao";
			this.btnCabecalhoPadrao.Size = new System.Drawing.Size(61, 20);
			this.btnCabecalhoPadrao.TabIndex = 13;
			this.btnCabecalhoPadrao.Text = "Padrão";
			this.btnCabecalhoPadrao.UseVisualStyleBackColor = true;
			this.btnCabecalhoPadrao.Click += new System.EventHandler(this.btnCabecalhoPadrao_Click);
			// 
			// ckbImprimeCodProd
			// 
			this.ckbImprimeCodProd.AutoSize = true;
			this.ckbImprimeCodProd.Location = new System.Drawing.Point(229, 138);
			this.ckbImprimeCodProd.Name = "ckbImprimeCodProd";
			this.ckbImprimeCodProd.Size = new System.Drawing.Size(156, 17);
			this.ckbImprimeCodProd.TabIndex = 9;
			this.ckbImprimeCodProd.Text = "Imprime código dos produto";
			this.ckbImprimeCodProd.UseVisualStyleBackColor = true;
			// 
			// txtCupomCabecalho
			// 
			this.txtCupomCabecalho.AcceptsReturn = true;
			this.txtCupomCabecalho.Location = new System.Drawing.Point(20, 275);
			this.txtCupomCabecalho.MaxLength = 200;
			this.txtCupomCabecalho.Multiline = true;
			this.txtCupomCabecalho.Name = "txtCupomCabecalho";
			this.txtCupomCabecalho.Size = new System.Drawing.Size(379, 85);
			this.txtCupomCabecalho.TabIndex = 12;
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(17, 374);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(268, 13);
			this.label27.TabIndex = 25;
			this.label27.Text = "Rodapé do cupom: (o sistema irá centralizar cada linha)\r\n";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(17, 255);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(281, 13);
			this.label29.TabIndex = 105;
			this.label29.Text = "Cabeçalho do cupom: (o sistema irá centralizar cada linha)";
			// 
			// ckbPdvImprimeVendedor
			// 
			this.ckbPdvImprimeVendedor.AutoSize = true;
			this.ckbPdvImprimeVendedor.Location = new System.Drawing.Point(20, 66);
			this.ckbPdvImprimeVendedor.Name = "ckbPdvImprimeVendedor";
			this.ckbPdvImprimeVendedor.Size = new System.Drawing.Size(110, 17);
			this.ckbPdvImprimeVendedor.TabIndex = 4;
			this.ckbPdvImprimeVendedor.Text = "Imprime vendedor";
			this.ckbPdvImprimeVendedor.UseVisualStyleBackColor = true;
			// 
			// ckbPdvImprimeProdZero
			// 
			this.ckbPdvImprimeProdZero.AutoSize = true;
			this.ckbPdvImprimeProdZero.Location = new System.Drawing.Point(20, 102);
			this.ckbPdvImprimeProdZero.Name = "ckbPdvImprimeProdZero";
			this.ckbPdvImprimeProdZero.Size = new System.Drawing.Size(164, 17);
			this.ckbPdvImprimeProdZero.TabIndex = 6;
			this.ckbPdvImprimeProdZero.Text = "Imprime produtos com valor 0";
			this.ckbPdvImprimeProdZero.UseVisualStyleBackColor = true;
			// 
			// ckbPDVPDF
			// 
			this.ckbPDVPDF.AutoSize = true;
			this.ckbPDVPDF.Location = new System.Drawing.Point(229, 66);
			this.ckbPDVPDF.Name = "ckbPDVPDF";
			this.ckbPDVPDF.Size = new System.Drawing.Size(157, 17);
			this.ckbPDVPDF.TabIndex = 5;
			this.ckbPDVPDF.Text = "Exibe PDF antes de imprimir";
			this.ckbPDVPDF.UseVisualStyleBackColor = true;
			// 
			// txtPDVNViasCC
			// 
			this.txtPDVNViasCC.AllowSpace = false;
			this.txtPDVNViasCC.Location = new System.Drawing.Point(335, 29);
			this.txtPDVNViasCC.Name = "txtPDVNViasCC";
			this.txtPDVNViasCC.OnlyNumber = true;
			this.txtPDVNViasCC.Size = new System.Drawing.Size(64, 20);
			this.txtPDVNViasCC.TabIndex = 3;
			// 
			// ckbPdvImprimeAddZero
			// 
			this.ckbPdvImprimeAddZero.AutoSize = true;
			this.ckbPdvImprimeAddZero.Location = new System.Drawing.Point(229, 102);
			this.ckbPdvImprimeAddZero.Name = "ckbPdvImprimeAddZero";
			this.ckbPdvImprimeAddZero.Size = new System.Drawing.Size(170, 17);
			this.ckbPdvImprimeAddZero.TabIndex = 7;
			this.ckbPdvImprimeAddZero.Text = "Imprime adicionais com valor 0";
			this.ckbPdvImprimeAddZero.UseVisualStyleBackColor = true;
			// 
			// label117
			// 
			this.label117.AutoSize = true;
			this.label117.Location = new System.Drawing.Point(284, 32);
			this.label117.Name = "label117";
			this.label117.Size = new System.Drawing.Size(44, 13);
			this.label117.TabIndex = 97;
			this.label117.Text = "Nº vias:";
			// 
			// ckbImprimeValorUnitario
			// 
			this.ckbImprimeValorUnitario.AutoSize = true;
			this.ckbImprimeValorUnitario.Location = new System.Drawing.Point(20, 138);
			this.ckbImprimeValorUnitario.Name = "ckbImprimeValorUnitario";
			this.ckbImprimeValorUnitario.Size = new System.Drawing.Size(189, 17);
			this.ckbImprimeValorUnitario.TabIndex = 8;
			this.ckbImprimeValorUnitario.Text = "Imprime valor unitário dos produtos";
			this.ckbImprimeValorUnitario.UseVisualStyleBackColor = true;
			// 
			// txtComentarioCupom
			// 
			this.txtComentarioCupom.Location = new System.Drawing.Point(20, 390);
			this.txtComentarioCupom.MaxLength = 200;
			this.txtComentarioCupom.Multiline = true;
			this.txtComentarioCupom.Name = "txtComentarioCupom";
			this.txtComentarioCupom.Size = new System.Drawing.Size(379, 85);
			this.txtComentarioCupom.TabIndex = 14;
			// 
			// ckbNaoImprimeSaldoCli
			// 
			this.ckbNaoImprimeSaldoCli.AutoSize = true;
			this.ckbNaoImprimeSaldoCli.Location = new System.Drawing.Point(229, 174);
			this.ckbNaoImprimeSaldoCli.Name = "ckbNaoImprimeSaldoCli";
			this.ckbNaoImprimeSaldoCli.Size = new System.Drawing.Size(179, 17);
			this.ckbNaoImprimeSaldoCli.TabIndex = 11;
			this.ckbNaoImprimeSaldoCli.Text = "Não imprime saldo do correntista";
			this.ckbNaoImprimeSaldoCli.UseVisualStyleBackColor = true;
			// 
			// cbImpressorasCaixa
			// 
			this.cbImpressorasCaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbImpressorasCaixa.FormattingEnabled = true;
			this.cbImpressorasCaixa.Location = new System.Drawing.Point(136, 28);
			this.cbImpressorasCaixa.Name = "cbImpressorasCaixa";
			this.cbImpressorasCaixa.Size = new System.Drawing.Size(121, 21);
			this.cbImpressorasCaixa.TabIndex = 2;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.ckbPDVImprimeEndProducao);
			this.groupBox4.Controls.Add(this.label120);
			this.groupBox4.Controls.Add(this.txtPDVNViasProducao);
			this.groupBox4.Controls.Add(this.label86);
			this.groupBox4.Controls.Add(this.ckbPDVVendeSemImprimir);
			this.groupBox4.Controls.Add(this.ckbPDVDeletaSemImprimir);
			this.groupBox4.Controls.Add(this.cbPDVProducao);
			this.groupBox4.Controls.Add(this.ckbImprimeProducaoFechar);
			this.groupBox4.Controls.Add(this.ckbImprimeProducaoCaixa);
			this.groupBox4.Location = new System.Drawing.Point(484, 22);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(327, 360);
			this.groupBox4.TabIndex = 107;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Cupom produção (impressora selecionada no produto)";
			// 
			// ckbPDVImprimeEndProducao
			// 
			this.ckbPDVImprimeEndProducao.AutoSize = true;
			this.ckbPDVImprimeEndProducao.Location = new System.Drawing.Point(31, 301);
			this.ckbPDVImprimeEndProducao.Name = "ckbPDVImprimeEndProducao";
			this.ckbPDVImprimeEndProducao.Size = new System.Drawing.Size(164, 17);
			this.ckbPDVImprimeEndProducao.TabIndex = 7;
			this.ckbPDVImprimeEndProducao.Text = "Imprime endereço de entrega";
			this.ckbPDVImprimeEndProducao.UseVisualStyleBackColor = true;
			// 
			// label120
			// 
			this.label120.AutoSize = true;
			this.label120.Location = new System.Drawing.Point(28, 36);
			this.label120.Name = "label120";
			this.label120.Size = new System.Drawing.Size(44, 13);
			this.label120.TabIndex = 105;
			this.label120.Text = "Nº vias:";
			// 
			// txtPDVNViasProducao
			// 
			this.txtPDVNViasProducao.AllowSpace = false;
			this.txtPDVNViasProducao.Location = new System.Drawing.Point(79, 33);
			this.txtPDVNViasProducao.Name = "txtPDVNViasProducao";
			this.txtPDVNViasProducao.OnlyNumber = true;
			this.txtPDVNViasProducao.Size = new System.Drawing.Size(64, 20);
			this.txtPDVNViasProducao.TabIndex = 1;
			// 
			// label86
			// 
			this.label86.AutoSize = true;
			this.label86.Location = new System.Drawing.Point(28, 76);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(108, 13);
			this.label86.TabIndex = 103;
			this.label86.Text = "Modelo da produção:";
			// 
			// ckbPDVVendeSemImprimir
			// 
			this.ckbPDVVendeSemImprimir.AutoSize = true;
			this.ckbPDVVendeSemImprimir.Location = new System.Drawing.Point(31, 120);
			this.ckbPDVVendeSemImprimir.Name = "ckbPDVVendeSemImprimir";
			this.ckbPDVVendeSemImprimir.Size = new System.Drawing.Size(180, 17);
			this.ckbPDVVendeSemImprimir.TabIndex = 3;
			this.ckbPDVVendeSemImprimir.Text = "Não imprime produção na venda";
			this.ckbPDVVendeSemImprimir.UseVisualStyleBackColor = true;
			// 
			// ckbPDVDeletaSemImprimir
			// 
			this.ckbPDVDeletaSemImprimir.AutoSize = true;
			this.ckbPDVDeletaSemImprimir.Location = new System.Drawing.Point(31, 165);
			this.ckbPDVDeletaSemImprimir.Name = "ckbPDVDeletaSemImprimir";
			this.ckbPDVDeletaSemImprimir.Size = new System.Drawing.Size(188, 17);
			this.ckbPDVDeletaSemImprimir.TabIndex = 4;
			this.ckbPDVDeletaSemImprimir.Text = "Não imprime produção na deleção";
			this.ckbPDVDeletaSemImprimir.UseVisualStyleBackColor = true;
			// 
			// cbPDVProducao
			// 
			this.cbPDVProducao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPDVProducao.FormattingEnabled = true;
			this.cbPDVProducao.Items.AddRange(new object[] {
            "Grande",
            "Simples",
            "Individual por produto",
            "Grande++"});
			this.cbPDVProducao.Location = new System.Drawing.Point(142, 70);
			this.cbPDVProducao.Name = "cbPDVProducao";
			this.cbPDVProducao.Size = new System.Drawing.Size(165, 21);
			this.cbPDVProducao.TabIndex = 2;
			// 
			// ckbImprimeProducaoFechar
			// 
			this.ckbImprimeProducaoFechar.AutoSize = true;
			this.ckbImprimeProducaoFechar.Location = new System.Drawing.Point(31, 255);
			this.ckbImprimeProducaoFechar.Name = "ckbImprimeProducaoFechar";
			this.ckbImprimeProducaoFechar.Size = new System.Drawing.Size(276, 17);
			this.ckbImprimeProducaoFechar.TabIndex = 6;
			this.ckbImprimeProducaoFechar.Text = "Imprime produção apenas quando fechar a comanda";
			this.ckbImprimeProducaoFechar.UseVisualStyleBackColor = true;
			// 
			// ckbImprimeProducaoCaixa
			// 
			this.ckbImprimeProducaoCaixa.AutoSize = true;
			this.ckbImprimeProducaoCaixa.Location = new System.Drawing.Point(31, 210);
			this.ckbImprimeProducaoCaixa.Name = "ckbImprimeProducaoCaixa";
			this.ckbImprimeProducaoCaixa.Size = new System.Drawing.Size(221, 17);
			this.ckbImprimeProducaoCaixa.TabIndex = 5;
			this.ckbImprimeProducaoCaixa.Text = "Imprime produção na impressora do caixa";
			this.ckbImprimeProducaoCaixa.UseVisualStyleBackColor = true;
			// 
			// tabRenviTia
			// 
			this.tabRenviTia.Controls.Add(this.pictureBox4);
			this.tabRenviTia.Controls.Add(this.txtAndroidNFCeSerie);
			this.tabRenviTia.Controls.Add(this.label48);
			this.tabRenviTia.Controls.Add(this.label124);
			this.tabRenviTia.Controls.Add(this.label118);
			this.tabRenviTia.Controls.Add(this.label144);
			this.tabRenviTia.Controls.Add(this.ckbAndroidCaixa);
			this.tabRenviTia.Controls.Add(this.cbAndroidVAPI);
			this.tabRenviTia.Controls.Add(this.ckbAndroidCelular);
			this.tabRenviTia.Controls.Add(this.lblAndroidNumero);
			this.tabRenviTia.Controls.Add(this.cbAndroidOrdemProduto);
			this.tabRenviTia.Controls.Add(this.cbAndroidOrdemGrupo);
			this.tabRenviTia.Controls.Add(this.label119);
			this.tabRenviTia.Location = new System.Drawing.Point(4, 22);
			this.tabRenviTia.Name = "tabRenviTia";
			this.tabRenviTia.Size = new System.Drawing.Size(817, 512);
			this.tabRenviTia.TabIndex = 13;
			this.tabRenviTia.Text = "Pallas de Bolso";
			this.tabRenviTia.UseVisualStyleBackColor = true;
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = global::Telas.Properties.Resources.Weltalor_de_Bolso;
			this.pictureBox4.Location = new System.Drawing.Point(476, 15);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(326, 325);
			this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox4.TabIndex = 48;
			this.pictureBox4.TabStop = false;
			// 
			// txtAndroidNFCeSerie
			// 
			this.txtAndroidNFCeSerie.AllowSpace = false;
			this.txtAndroidNFCeSerie.Location = new System.Drawing.Point(89, 155);
			this.txtAndroidNFCeSerie.Name = "txtAndroidNFCeSerie";
			this.txtAndroidNFCeSerie.OnlyNumber = true;
			this.txtAndroidNFCeSerie.Size = new System.Drawing.Size(46, 20);
			this.txtAndroidNFCeSerie.TabIndex = 3;
			this.toolTip1.SetToolTip(this.txtAndroidNFCeSerie, "Número do caixa. Este número deve ser único para cada PC.");
			// 
			// label48
			// 
			this.label48.AutoSize = true;
			this.label48.Location = new System.Drawing.Point(19, 158);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(64, 13);
			this.label48.TabIndex = 47;
			this.label48.Text = "Serie NFCe:";
			// 
			// label124
			// 
			this.label124.AutoSize = true;
			this.label124.Location = new System.Drawing.Point(22, 22);
			this.label124.Name = "label124";
			this.label124.Size = new System.Drawing.Size(105, 13);
			this.label124.TabIndex = 43;
			this.label124.Text = "Nº de Smartphones: ";
			// 
			// label118
			// 
			this.label118.AutoSize = true;
			this.label118.Location = new System.Drawing.Point(19, 201);
			this.label118.Name = "label118";
			this.label118.Size = new System.Drawing.Size(96, 13);
			this.label118.TabIndex = 36;
			this.label118.Text = "Ordem dos grupos:";
			// 
			// label144
			// 
			this.label144.AutoSize = true;
			this.label144.Location = new System.Drawing.Point(19, 289);
			this.label144.Name = "label144";
			this.label144.Size = new System.Drawing.Size(60, 13);
			this.label144.TabIndex = 45;
			this.label144.Text = "Versão API";
			// 
			// ckbAndroidCaixa
			// 
			this.ckbAndroidCaixa.AutoSize = true;
			this.ckbAndroidCaixa.Location = new System.Drawing.Point(22, 114);
			this.ckbAndroidCaixa.Name = "ckbAndroidCaixa";
			this.ckbAndroidCaixa.Size = new System.Drawing.Size(233, 17);
			this.ckbAndroidCaixa.TabIndex = 2;
			this.ckbAndroidCaixa.Text = "Permite controle do caixa no pallas de bolso";
			this.ckbAndroidCaixa.UseVisualStyleBackColor = true;
			// 
			// cbAndroidVAPI
			// 
			this.cbAndroidVAPI.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAndroidVAPI.FormattingEnabled = true;
			this.cbAndroidVAPI.Items.AddRange(new object[] {
            "3",
            "4",
            "5",
            "6"});
			this.cbAndroidVAPI.Location = new System.Drawing.Point(85, 286);
			this.cbAndroidVAPI.Name = "cbAndroidVAPI";
			this.cbAndroidVAPI.Size = new System.Drawing.Size(50, 21);
			this.cbAndroidVAPI.TabIndex = 6;
			// 
			// ckbAndroidCelular
			// 
			this.ckbAndroidCelular.AutoSize = true;
			this.ckbAndroidCelular.Location = new System.Drawing.Point(22, 66);
			this.ckbAndroidCelular.Name = "ckbAndroidCelular";
			this.ckbAndroidCelular.Size = new System.Drawing.Size(136, 17);
			this.ckbAndroidCelular.TabIndex = 1;
			this.ckbAndroidCelular.Text = "Habilita Pallas de Bolso";
			this.ckbAndroidCelular.UseVisualStyleBackColor = true;
			// 
			// lblAndroidNumero
			// 
			this.lblAndroidNumero.AutoSize = true;
			this.lblAndroidNumero.Location = new System.Drawing.Point(133, 22);
			this.lblAndroidNumero.Name = "lblAndroidNumero";
			this.lblAndroidNumero.Size = new System.Drawing.Size(13, 13);
			this.lblAndroidNumero.TabIndex = 41;
			this.lblAndroidNumero.Text = "0";
			// 
			// cbAndroidOrdemProduto
			// 
			this.cbAndroidOrdemProduto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAndroidOrdemProduto.FormattingEnabled = true;
			this.cbAndroidOrdemProduto.Items.AddRange(new object[] {
            "Código",
            "Nome",
            "Ordem"});
			this.cbAndroidOrdemProduto.Location = new System.Drawing.Point(130, 242);
			this.cbAndroidOrdemProduto.Name = "cbAndroidOrdemProduto";
			this.cbAndroidOrdemProduto.Size = new System.Drawing.Size(77, 21);
			this.cbAndroidOrdemProduto.TabIndex = 5;
			// 
			// cbAndroidOrdemGrupo
			// 
			this.cbAndroidOrdemGrupo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAndroidOrdemGrupo.FormattingEnabled = true;
			this.cbAndroidOrdemGrupo.Items.AddRange(new object[] {
            "Código",
            "Nome",
            "Ordem"});
			this.cbAndroidOrdemGrupo.Location = new System.Drawing.Point(121, 198);
			this.cbAndroidOrdemGrupo.Name = "cbAndroidOrdemGrupo";
			this.cbAndroidOrdemGrupo.Size = new System.Drawing.Size(77, 21);
			this.cbAndroidOrdemGrupo.TabIndex = 4;
			// 
			// label119
			// 
			this.label119.AutoSize = true;
			this.label119.Location = new System.Drawing.Point(19, 245);
			this.label119.Name = "label119";
			this.label119.Size = new System.Drawing.Size(105, 13);
			this.label119.TabIndex = 38;
			this.label119.Text = "Ordem dos produtos:";
			// 
			// tabBalanca
			// 
			this.tabBalanca.Controls.Add(this.groupBox7);
			this.tabBalanca.Controls.Add(this.groupBox6);
			this.tabBalanca.Location = new System.Drawing.Point(4, 22);
			this.tabBalanca.Name = "tabBalanca";
			this.tabBalanca.Padding = new System.Windows.Forms.Padding(3);
			this.tabBalanca.Size = new System.Drawing.Size(817, 512);
			this.tabBalanca.TabIndex = 1;
			this.tabBalanca.Text = "Balança";
			this.tabBalanca.UseVisualStyleBackColor = true;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.ckbBalanca);
			this.groupBox7.Controls.Add(this.label8);
			this.groupBox7.Controls.Add(this.txtBalancaDelay);
			this.groupBox7.Controls.Add(this.label34);
			this.groupBox7.Controls.Add(this.txtBalancaVelocidade);
			this.groupBox7.Controls.Add(this.cbBalancaModelo);
			this.groupBox7.Controls.Add(this.txtBalancaPorta);
			this.groupBox7.Controls.Add(this.label51);
			this.groupBox7.Controls.Add(this.label123);
			this.groupBox7.Controls.Add(this.btnTestePesagem);
			this.groupBox7.Controls.Add(this.btnBalancaConfig);
			this.groupBox7.Location = new System.Drawing.Point(21, 22);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(239, 336);
			this.groupBox7.TabIndex = 101;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Balança checkout";
			// 
			// ckbBalanca
			// 
			this.ckbBalanca.AutoSize = true;
			this.ckbBalanca.Location = new System.Drawing.Point(25, 33);
			this.ckbBalanca.Name = "ckbBalanca";
			this.ckbBalanca.Size = new System.Drawing.Size(99, 17);
			this.ckbBalanca.TabIndex = 1;
			this.ckbBalanca.Text = "Possui Balança";
			this.ckbBalanca.UseVisualStyleBackColor = true;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(22, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(62, 13);
			this.label8.TabIndex = 6;
			this.label8.Text = "Porta COM:";
			// 
			// txtBalancaDelay
			// 
			this.txtBalancaDelay.AllowSpace = false;
			this.txtBalancaDelay.Location = new System.Drawing.Point(100, 143);
			this.txtBalancaDelay.Name = "txtBalancaDelay";
			this.txtBalancaDelay.OnlyNumber = true;
			this.txtBalancaDelay.Size = new System.Drawing.Size(100, 20);
			this.txtBalancaDelay.TabIndex = 5;
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(22, 109);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(63, 13);
			this.label34.TabIndex = 16;
			this.label34.Text = "Velocidade:";
			// 
			// txtBalancaVelocidade
			// 
			this.txtBalancaVelocidade.AllowSpace = false;
			this.txtBalancaVelocidade.Location = new System.Drawing.Point(90, 106);
			this.txtBalancaVelocidade.Name = "txtBalancaVelocidade";
			this.txtBalancaVelocidade.OnlyNumber = true;
			this.txtBalancaVelocidade.Size = new System.Drawing.Size(110, 20);
			this.txtBalancaVelocidade.TabIndex = 4;
			// 
			// cbBalancaModelo
			// 
			this.cbBalancaModelo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBalancaModelo.FormattingEnabled = true;
			this.cbBalancaModelo.ItemsFromFile = false;
			this.cbBalancaModelo.Location = new System.Drawing.Point(70, 185);
			this.cbBalancaModelo.Name = "cbBalancaModelo";
			this.cbBalancaModelo.Size = new System.Drawing.Size(130, 21);
			this.cbBalancaModelo.TabIndex = 6;
			// 
			// txtBalancaPorta
			// 
			this.txtBalancaPorta.AllowSpace = false;
			this.txtBalancaPorta.Location = new System.Drawing.Point(90, 69);
			this.txtBalancaPorta.Name = "txtBalancaPorta";
			this.txtBalancaPorta.OnlyNumber = true;
			this.txtBalancaPorta.Size = new System.Drawing.Size(110, 20);
			this.txtBalancaPorta.TabIndex = 2;
			// 
			// label51
			// 
			this.label51.AutoSize = true;
			this.label51.Location = new System.Drawing.Point(22, 188);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(42, 13);
			this.label51.TabIndex = 19;
			this.label51.Text = "Modelo";
			// 
			// label123
			// 
			this.label123.AutoSize = true;
			this.label123.Location = new System.Drawing.Point(22, 146);
			this.label123.Name = "label123";
			this.label123.Size = new System.Drawing.Size(72, 13);
			this.label123.TabIndex = 24;
			this.label123.Text = "Delay Escrita:";
			// 
			// btnTestePesagem
			// 
			this.btnTestePesagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTestePesagem.Location = new System.Drawing.Point(25, 221);
			this.btnTestePesagem.Name = "btnTestePesagem";
			this.btnTestePesagem.Size = new System.Drawing.Size(166, 43);
			this.btnTestePesagem.TabIndex = 21;
			this.btnTestePesagem.Text = "Teste de Pesagem";
			this.btnTestePesagem.UseVisualStyleBackColor = true;
			this.btnTestePesagem.Click += new System.EventHandler(this.btnTestePesagem_Click);
			// 
			// btnBalancaConfig
			// 
			this.btnBalancaConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBalancaConfig.Location = new System.Drawing.Point(25, 270);
			this.btnBalancaConfig.Name = "btnBalancaConfig";
			this.btnBalancaConfig.Size = new System.Drawing.Size(166, 43);
			this.btnBalancaConfig.TabIndex = 22;
			this.btnBalancaConfig.Text = "Encontra Configuração";
			this.btnBalancaConfig.UseVisualStyleBackColor = true;
			this.btnBalancaConfig.Click += new System.EventHandler(this.btnBalancaConfig_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.pbPreco6);
			this.groupBox6.Controls.Add(this.pbPreco5);
			this.groupBox6.Controls.Add(this.pbPreco4);
			this.groupBox6.Controls.Add(this.pbPeso6);
			this.groupBox6.Controls.Add(this.pbPeso5);
			this.groupBox6.Controls.Add(this.pbPeso4);
			this.groupBox6.Controls.Add(this.cbEtiquetaDigitos);
			this.groupBox6.Controls.Add(this.label99);
			this.groupBox6.Controls.Add(this.rdPDVEtiquetaPeso);
			this.groupBox6.Controls.Add(this.label17);
			this.groupBox6.Controls.Add(this.cbBalancaEtiquetadora);
			this.groupBox6.Controls.Add(this.rdPDVEtiquetaPreco);
			this.groupBox6.Location = new System.Drawing.Point(450, 22);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(351, 468);
			this.groupBox6.TabIndex = 100;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Balança etiquetadora";
			// 
			// pbPreco6
			// 
			this.pbPreco6.Image = global::Telas.Properties.Resources.preco6;
			this.pbPreco6.Location = new System.Drawing.Point(29, 214);
			this.pbPreco6.Name = "pbPreco6";
			this.pbPreco6.Size = new System.Drawing.Size(301, 227);
			this.pbPreco6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbPreco6.TabIndex = 84;
			this.pbPreco6.TabStop = false;
			this.pbPreco6.Visible = false;
			// 
			// pbPreco5
			// 
			this.pbPreco5.Image = global::Telas.Properties.Resources.preco5;
			this.pbPreco5.Location = new System.Drawing.Point(29, 214);
			this.pbPreco5.Name = "pbPreco5";
			this.pbPreco5.Size = new System.Drawing.Size(301, 227);
			this.pbPreco5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbPreco5.TabIndex = 83;
			this.pbPreco5.TabStop = false;
			this.pbPreco5.Visible = false;
			// 
			// pbPreco4
			// 
			this.pbPreco4.Image = global::Telas.Properties.Resources.preco4;
			this.pbPreco4.Location = new System.Drawing.Point(29, 214);
			this.pbPreco4.Name = "pbPreco4";
			this.pbPreco4.Size = new System.Drawing.Size(301, 227);
			this.pbPreco4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbPreco4.TabIndex = 82;
			this.pbPreco4.TabStop = false;
			this.pbPreco4.Visible = false;
			// 
			// pbPeso6
			// 
			this.pbPeso6.Image = global::Telas.Properties.Resources.peso6;
			this.pbPeso6.Location = new System.Drawing.Point(29, 214);
			this.pbPeso6.Name = "pbPeso6";
			this.pbPeso6.Size = new System.Drawing.Size(301, 227);
			this.pbPeso6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbPeso6.TabIndex = 81;
			this.pbPeso6.TabStop = false;
			this.pbPeso6.Visible = false;
			// 
			// pbPeso5
			// 
			this.pbPeso5.Image = global::Telas.Properties.Resources.peso5;
			this.pbPeso5.Location = new System.Drawing.Point(29, 214);
			this.pbPeso5.Name = "pbPeso5";
			this.pbPeso5.Size = new System.Drawing.Size(301, 227);
			this.pbPeso5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbPeso5.TabIndex = 80;
			this.pbPeso5.TabStop = false;
			this.pbPeso5.Visible = false;
			// 
			// pbPeso4
			// 
			this.pbPeso4.Image = global::Telas.Properties.Resources.peso4;
			this.pbPeso4.Location = new System.Drawing.Point(29, 214);
			this.pbPeso4.Name = "pbPeso4";
			this.pbPeso4.Size = new System.Drawing.Size(301, 227);
			this.pbPeso4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbPeso4.TabIndex = 79;
			this.pbPeso4.TabStop = false;
			this.pbPeso4.Visible = false;
			// 
			// cbEtiquetaDigitos
			// 
			this.cbEtiquetaDigitos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEtiquetaDigitos.FormattingEnabled = true;
			this.cbEtiquetaDigitos.Items.AddRange(new object[] {
            "",
            "4",
            "5",
            "6"});
			this.cbEtiquetaDigitos.ItemsFromFile = false;
			this.cbEtiquetaDigitos.Location = new System.Drawing.Point(289, 82);
			this.cbEtiquetaDigitos.Name = "cbEtiquetaDigitos";
			this.cbEtiquetaDigitos.Size = new System.Drawing.Size(41, 21);
			this.cbEtiquetaDigitos.TabIndex = 2;
			this.cbEtiquetaDigitos.SelectedIndexChanged += new System.EventHandler(this.cbEtiquetaDigitos_SelectedIndexChanged);
			// 
			// label99
			// 
			this.label99.AutoSize = true;
			this.label99.Location = new System.Drawing.Point(26, 39);
			this.label99.Name = "label99";
			this.label99.Size = new System.Drawing.Size(160, 13);
			this.label99.TabIndex = 17;
			this.label99.Text = "Modelo da balança etiquetadora";
			// 
			// rdPDVEtiquetaPeso
			// 
			this.rdPDVEtiquetaPeso.AutoSize = true;
			this.rdPDVEtiquetaPeso.Location = new System.Drawing.Point(29, 157);
			this.rdPDVEtiquetaPeso.Name = "rdPDVEtiquetaPeso";
			this.rdPDVEtiquetaPeso.Size = new System.Drawing.Size(146, 17);
			this.rdPDVEtiquetaPeso.TabIndex = 4;
			this.rdPDVEtiquetaPeso.Text = "Peso no código de barras";
			this.rdPDVEtiquetaPeso.UseVisualStyleBackColor = true;
			this.rdPDVEtiquetaPeso.CheckedChanged += new System.EventHandler(this.rdPDVEtiquetaPeso_CheckedChanged);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(26, 85);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(257, 13);
			this.label17.TabIndex = 75;
			this.label17.Text = "Numero de dígitos do código do produto na etiqueta:";
			// 
			// cbBalancaEtiquetadora
			// 
			this.cbBalancaEtiquetadora.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBalancaEtiquetadora.FormattingEnabled = true;
			this.cbBalancaEtiquetadora.Items.AddRange(new object[] {
            "Toledo",
            "Filizola",
            "Micheleti",
            "Ramuza"});
			this.cbBalancaEtiquetadora.ItemsFromFile = false;
			this.cbBalancaEtiquetadora.Location = new System.Drawing.Point(192, 36);
			this.cbBalancaEtiquetadora.Name = "cbBalancaEtiquetadora";
			this.cbBalancaEtiquetadora.Size = new System.Drawing.Size(138, 21);
			this.cbBalancaEtiquetadora.TabIndex = 1;
			// 
			// rdPDVEtiquetaPreco
			// 
			this.rdPDVEtiquetaPreco.AutoSize = true;
			this.rdPDVEtiquetaPreco.Checked = true;
			this.rdPDVEtiquetaPreco.Location = new System.Drawing.Point(29, 122);
			this.rdPDVEtiquetaPreco.Name = "rdPDVEtiquetaPreco";
			this.rdPDVEtiquetaPreco.Size = new System.Drawing.Size(150, 17);
			this.rdPDVEtiquetaPreco.TabIndex = 3;
			this.rdPDVEtiquetaPreco.TabStop = true;
			this.rdPDVEtiquetaPreco.Text = "Preço no código de barras";
			this.rdPDVEtiquetaPreco.UseVisualStyleBackColor = true;
			this.rdPDVEtiquetaPreco.CheckedChanged += new System.EventHandler(this.rdPDVEtiquetaPreco_CheckedChanged);
			// 
			// tabBackup
			// 
			this.tabBackup.Controls.Add(this.label23);
			this.tabBackup.Controls.Add(this.txtHora);
			this.tabBackup.Controls.Add(this.ckbBackupAutomatico);
			this.tabBackup.Controls.Add(this.label77);
			this.tabBackup.Controls.Add(this.ckbBackup);
			this.tabBackup.Controls.Add(this.dtHoraBackup);
			this.tabBackup.Controls.Add(this.label76);
			this.tabBackup.Controls.Add(this.txtPathOrigemCopiaBackup);
			this.tabBackup.Location = new System.Drawing.Point(4, 22);
			this.tabBackup.Name = "tabBackup";
			this.tabBackup.Padding = new System.Windows.Forms.Padding(3);
			this.tabBackup.Size = new System.Drawing.Size(817, 512);
			this.tabBackup.TabIndex = 8;
			this.tabBackup.Text = "Backup";
			this.tabBackup.UseVisualStyleBackColor = true;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(310, 273);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(48, 13);
			this.label23.TabIndex = 20;
			this.label23.Text = "(HH:mm)";
			// 
			// txtHora
			// 
			this.txtHora.Location = new System.Drawing.Point(255, 270);
			this.txtHora.Name = "txtHora";
			this.txtHora.Size = new System.Drawing.Size(49, 20);
			this.txtHora.TabIndex = 5;
			// 
			// ckbBackupAutomatico
			// 
			this.ckbBackupAutomatico.AutoSize = true;
			this.ckbBackupAutomatico.Location = new System.Drawing.Point(25, 199);
			this.ckbBackupAutomatico.Name = "ckbBackupAutomatico";
			this.ckbBackupAutomatico.Size = new System.Drawing.Size(137, 17);
			this.ckbBackupAutomatico.TabIndex = 2;
			this.ckbBackupAutomatico.Text = "Faz backup automático";
			this.ckbBackupAutomatico.UseVisualStyleBackColor = true;
			// 
			// label77
			// 
			this.label77.AutoSize = true;
			this.label77.Location = new System.Drawing.Point(22, 231);
			this.label77.Name = "label77";
			this.label77.Size = new System.Drawing.Size(142, 13);
			this.label77.TabIndex = 19;
			this.label77.Text = "Hora do backup automático:";
			// 
			// ckbBackup
			// 
			this.ckbBackup.AutoSize = true;
			this.ckbBackup.Location = new System.Drawing.Point(25, 272);
			this.ckbBackup.Name = "ckbBackup";
			this.ckbBackup.Size = new System.Drawing.Size(224, 17);
			this.ckbBackup.TabIndex = 4;
			this.ckbBackup.Text = "Faz backup ao fechar o caixa depois das:";
			this.ckbBackup.UseVisualStyleBackColor = true;
			// 
			// dtHoraBackup
			// 
			this.dtHoraBackup.CustomFormat = "HH:mm";
			this.dtHoraBackup.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtHoraBackup.Location = new System.Drawing.Point(170, 229);
			this.dtHoraBackup.Name = "dtHoraBackup";
			this.dtHoraBackup.ShowUpDown = true;
			this.dtHoraBackup.Size = new System.Drawing.Size(60, 20);
			this.dtHoraBackup.TabIndex = 3;
			// 
			// label76
			// 
			this.label76.AutoSize = true;
			this.label76.Location = new System.Drawing.Point(22, 32);
			this.label76.Name = "label76";
			this.label76.Size = new System.Drawing.Size(232, 13);
			this.label76.TabIndex = 16;
			this.label76.Text = "Copia backup para: (um diretório em cada linha)";
			// 
			// txtPathOrigemCopiaBackup
			// 
			this.txtPathOrigemCopiaBackup.BackColor = System.Drawing.Color.White;
			this.txtPathOrigemCopiaBackup.Cor = true;
			this.txtPathOrigemCopiaBackup.DecimalConverte = false;
			this.txtPathOrigemCopiaBackup.DecimalFormat = null;
			this.txtPathOrigemCopiaBackup.Location = new System.Drawing.Point(25, 48);
			this.txtPathOrigemCopiaBackup.Multiline = true;
			this.txtPathOrigemCopiaBackup.Name = "txtPathOrigemCopiaBackup";
			this.txtPathOrigemCopiaBackup.Size = new System.Drawing.Size(739, 124);
			this.txtPathOrigemCopiaBackup.TabIndex = 1;
			this.txtPathOrigemCopiaBackup.TabSend = true;
			// 
			// tabComanda
			// 
			this.tabComanda.Controls.Add(this.groupBox11);
			this.tabComanda.Controls.Add(this.groupBox10);
			this.tabComanda.Controls.Add(this.groupBox9);
			this.tabComanda.Location = new System.Drawing.Point(4, 22);
			this.tabComanda.Name = "tabComanda";
			this.tabComanda.Padding = new System.Windows.Forms.Padding(3);
			this.tabComanda.Size = new System.Drawing.Size(817, 512);
			this.tabComanda.TabIndex = 9;
			this.tabComanda.Text = "Comanda";
			this.tabComanda.UseVisualStyleBackColor = true;
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.ckbPossuiCatraca);
			this.groupBox11.Controls.Add(this.label50);
			this.groupBox11.Controls.Add(this.txtCatracaDirXML);
			this.groupBox11.Controls.Add(this.cbCatracaModelo);
			this.groupBox11.Controls.Add(this.label89);
			this.groupBox11.Controls.Add(this.label63);
			this.groupBox11.Controls.Add(this.txtCatracaNumDigBarras);
			this.groupBox11.Location = new System.Drawing.Point(26, 306);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(771, 203);
			this.groupBox11.TabIndex = 3;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Catraca recolhedora de comandas";
			// 
			// ckbPossuiCatraca
			// 
			this.ckbPossuiCatraca.AutoSize = true;
			this.ckbPossuiCatraca.Location = new System.Drawing.Point(31, 33);
			this.ckbPossuiCatraca.Name = "ckbPossuiCatraca";
			this.ckbPossuiCatraca.Size = new System.Drawing.Size(237, 17);
			this.ckbPossuiCatraca.TabIndex = 3;
			this.ckbPossuiCatraca.Text = "Possui catraca de recolhedora de comandas";
			this.ckbPossuiCatraca.UseVisualStyleBackColor = true;
			// 
			// label50
			// 
			this.label50.AutoSize = true;
			this.label50.Location = new System.Drawing.Point(28, 112);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(91, 13);
			this.label50.TabIndex = 43;
			this.label50.Text = "Diretório dos XML";
			// 
			// txtCatracaDirXML
			// 
			this.txtCatracaDirXML.Location = new System.Drawing.Point(125, 109);
			this.txtCatracaDirXML.Name = "txtCatracaDirXML";
			this.txtCatracaDirXML.Size = new System.Drawing.Size(632, 20);
			this.txtCatracaDirXML.TabIndex = 5;
			// 
			// cbCatracaModelo
			// 
			this.cbCatracaModelo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCatracaModelo.FormattingEnabled = true;
			this.cbCatracaModelo.Items.AddRange(new object[] {
            "Acesso",
            "Tecnibra",
            "Blantech"});
			this.cbCatracaModelo.ItemsFromFile = false;
			this.cbCatracaModelo.Location = new System.Drawing.Point(76, 71);
			this.cbCatracaModelo.Name = "cbCatracaModelo";
			this.cbCatracaModelo.Size = new System.Drawing.Size(121, 21);
			this.cbCatracaModelo.TabIndex = 4;
			// 
			// label89
			// 
			this.label89.AutoSize = true;
			this.label89.Location = new System.Drawing.Point(28, 74);
			this.label89.Name = "label89";
			this.label89.Size = new System.Drawing.Size(42, 13);
			this.label89.TabIndex = 47;
			this.label89.Text = "Modelo";
			// 
			// label63
			// 
			this.label63.AutoSize = true;
			this.label63.Location = new System.Drawing.Point(28, 156);
			this.label63.Name = "label63";
			this.label63.Size = new System.Drawing.Size(369, 13);
			this.label63.TabIndex = 49;
			this.label63.Text = "Número de digitos da parte númerica da comanda(sem contar com o prefixo):";
			// 
			// txtCatracaNumDigBarras
			// 
			this.txtCatracaNumDigBarras.Location = new System.Drawing.Point(403, 153);
			this.txtCatracaNumDigBarras.Name = "txtCatracaNumDigBarras";
			this.txtCatracaNumDigBarras.Size = new System.Drawing.Size(50, 20);
			this.txtCatracaNumDigBarras.TabIndex = 48;
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.ckbVendePassaComanda);
			this.groupBox10.Controls.Add(this.txtProdutoPadrao);
			this.groupBox10.Controls.Add(this.label28);
			this.groupBox10.Location = new System.Drawing.Point(26, 172);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(449, 109);
			this.groupBox10.TabIndex = 2;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Venda automática";
			// 
			// ckbVendePassaComanda
			// 
			this.ckbVendePassaComanda.AutoSize = true;
			this.ckbVendePassaComanda.Location = new System.Drawing.Point(22, 37);
			this.ckbVendePassaComanda.Name = "ckbVendePassaComanda";
			this.ckbVendePassaComanda.Size = new System.Drawing.Size(404, 17);
			this.ckbVendePassaComanda.TabIndex = 1;
			this.ckbVendePassaComanda.Text = "Vende produto automático ao abrir uma comanda pelo leitor de código de barras";
			this.ckbVendePassaComanda.UseVisualStyleBackColor = true;
			// 
			// txtProdutoPadrao
			// 
			this.txtProdutoPadrao.AllowSpace = false;
			this.txtProdutoPadrao.Location = new System.Drawing.Point(218, 70);
			this.txtProdutoPadrao.Name = "txtProdutoPadrao";
			this.txtProdutoPadrao.OnlyNumber = true;
			this.txtProdutoPadrao.Size = new System.Drawing.Size(100, 20);
			this.txtProdutoPadrao.TabIndex = 2;
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(19, 73);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(193, 13);
			this.label28.TabIndex = 72;
			this.label28.Text = "Código do produto vendido automático:";
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.label59);
			this.groupBox9.Controls.Add(this.txtComandaPrefixo);
			this.groupBox9.Controls.Add(this.ckbComandaDigitoVerificador);
			this.groupBox9.Controls.Add(this.ckbComandaDigitoInvisivel);
			this.groupBox9.Location = new System.Drawing.Point(25, 30);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(404, 124);
			this.groupBox9.TabIndex = 1;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Código de barras da comanda";
			// 
			// label59
			// 
			this.label59.AutoSize = true;
			this.label59.Location = new System.Drawing.Point(20, 40);
			this.label59.Name = "label59";
			this.label59.Size = new System.Drawing.Size(105, 13);
			this.label59.TabIndex = 45;
			this.label59.Text = "Prefixo da Comanda:";
			// 
			// txtComandaPrefixo
			// 
			this.txtComandaPrefixo.Location = new System.Drawing.Point(131, 37);
			this.txtComandaPrefixo.Name = "txtComandaPrefixo";
			this.txtComandaPrefixo.Size = new System.Drawing.Size(243, 20);
			this.txtComandaPrefixo.TabIndex = 1;
			// 
			// ckbComandaDigitoVerificador
			// 
			this.ckbComandaDigitoVerificador.AutoSize = true;
			this.ckbComandaDigitoVerificador.Location = new System.Drawing.Point(23, 75);
			this.ckbComandaDigitoVerificador.Name = "ckbComandaDigitoVerificador";
			this.ckbComandaDigitoVerificador.Size = new System.Drawing.Size(106, 17);
			this.ckbComandaDigitoVerificador.TabIndex = 2;
			this.ckbComandaDigitoVerificador.Text = "Digito Verificador";
			this.ckbComandaDigitoVerificador.UseVisualStyleBackColor = true;
			// 
			// ckbComandaDigitoInvisivel
			// 
			this.ckbComandaDigitoInvisivel.AutoSize = true;
			this.ckbComandaDigitoInvisivel.Location = new System.Drawing.Point(135, 75);
			this.ckbComandaDigitoInvisivel.Name = "ckbComandaDigitoInvisivel";
			this.ckbComandaDigitoInvisivel.Size = new System.Drawing.Size(66, 17);
			this.ckbComandaDigitoInvisivel.TabIndex = 3;
			this.ckbComandaDigitoInvisivel.Text = "Invisível";
			this.ckbComandaDigitoInvisivel.UseVisualStyleBackColor = true;
			// 
			// tabIntegrador
			// 
			this.tabIntegrador.Controls.Add(this.ckbPedidosOnlineNFPronto);
			this.tabIntegrador.Controls.Add(this.txtIntegradorJson);
			this.tabIntegrador.Controls.Add(this.btnIntegrdorJson);
			this.tabIntegrador.Controls.Add(this.gbCDP);
			this.tabIntegrador.Controls.Add(this.ckbPedidosOnline1Via);
			this.tabIntegrador.Controls.Add(this.gbIFood);
			this.tabIntegrador.Location = new System.Drawing.Point(4, 22);
			this.tabIntegrador.Name = "tabIntegrador";
			this.tabIntegrador.Size = new System.Drawing.Size(817, 512);
			this.tabIntegrador.TabIndex = 0;
			this.tabIntegrador.Text = "Pedidos Online";
			this.tabIntegrador.UseVisualStyleBackColor = true;
			// 
			// ckbPedidosOnlineNFPronto
			// 
			this.ckbPedidosOnlineNFPronto.AutoSize = true;
			this.ckbPedidosOnlineNFPronto.Location = new System.Drawing.Point(23, 375);
			this.ckbPedidosOnlineNFPronto.Name = "ckbPedidosOnlineNFPronto";
			this.ckbPedidosOnlineNFPronto.Size = new System.Drawing.Size(243, 17);
			this.ckbPedidosOnlineNFPronto.TabIndex = 4;
			this.ckbPedidosOnlineNFPronto.Text = "Imprime nota fiscal quando pedido ficar pronto";
			this.ckbPedidosOnlineNFPronto.UseVisualStyleBackColor = true;
			// 
			// txtIntegradorJson
			// 
			this.txtIntegradorJson.Location = new System.Drawing.Point(587, 482);
			this.txtIntegradorJson.Name = "txtIntegradorJson";
			this.txtIntegradorJson.Size = new System.Drawing.Size(130, 20);
			this.txtIntegradorJson.TabIndex = 90;
			// 
			// btnIntegrdorJson
			// 
			this.btnIntegrdorJson.Location = new System.Drawing.Point(723, 477);
			this.btnIntegrdorJson.Name = "btnIntegrdorJson";
			this.btnIntegrdorJson.Size = new System.Drawing.Size(82, 29);
			this.btnIntegrdorJson.TabIndex = 89;
			this.btnIntegrdorJson.Text = "Test order";
			this.btnIntegrdorJson.UseVisualStyleBackColor = true;
			this.btnIntegrdorJson.Click += new System.EventHandler(this.btnIntegrdorJson_Click);
			// 
			// gbCDP
			// 
			this.gbCDP.Controls.Add(this.ckbCDPRecebePedidos);
			this.gbCDP.Controls.Add(this.cbCDPMoeda);
			this.gbCDP.Controls.Add(this.label137);
			this.gbCDP.Location = new System.Drawing.Point(23, 22);
			this.gbCDP.Name = "gbCDP";
			this.gbCDP.Size = new System.Drawing.Size(250, 294);
			this.gbCDP.TabIndex = 1;
			this.gbCDP.TabStop = false;
			this.gbCDP.Text = "Cardápio Digital";
			// 
			// ckbCDPRecebePedidos
			// 
			this.ckbCDPRecebePedidos.AutoSize = true;
			this.ckbCDPRecebePedidos.Location = new System.Drawing.Point(20, 32);
			this.ckbCDPRecebePedidos.Name = "ckbCDPRecebePedidos";
			this.ckbCDPRecebePedidos.Size = new System.Drawing.Size(196, 17);
			this.ckbCDPRecebePedidos.TabIndex = 1;
			this.ckbCDPRecebePedidos.Text = "Recebe pedidos do Cardápio Digital";
			this.ckbCDPRecebePedidos.UseVisualStyleBackColor = true;
			// 
			// cbCDPMoeda
			// 
			this.cbCDPMoeda.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCDPMoeda.FormattingEnabled = true;
			this.cbCDPMoeda.ItemsFromFile = false;
			this.cbCDPMoeda.Location = new System.Drawing.Point(20, 91);
			this.cbCDPMoeda.Name = "cbCDPMoeda";
			this.cbCDPMoeda.Size = new System.Drawing.Size(196, 21);
			this.cbCDPMoeda.TabIndex = 2;
			// 
			// label137
			// 
			this.label137.AutoSize = true;
			this.label137.Location = new System.Drawing.Point(17, 75);
			this.label137.Name = "label137";
			this.label137.Size = new System.Drawing.Size(136, 13);
			this.label137.TabIndex = 81;
			this.label137.Text = "Moeda Pagamento Online :";
			// 
			// ckbPedidosOnline1Via
			// 
			this.ckbPedidosOnline1Via.AutoSize = true;
			this.ckbPedidosOnline1Via.Location = new System.Drawing.Point(23, 338);
			this.ckbPedidosOnline1Via.Name = "ckbPedidosOnline1Via";
			this.ckbPedidosOnline1Via.Size = new System.Drawing.Size(278, 17);
			this.ckbPedidosOnline1Via.TabIndex = 3;
			this.ckbPedidosOnline1Via.Text = "Imprime apenas a conferência, não imprime produção";
			this.ckbPedidosOnline1Via.UseVisualStyleBackColor = true;
			// 
			// gbIFood
			// 
			this.gbIFood.Controls.Add(this.ckbIFoodRecebePedidos);
			this.gbIFood.Controls.Add(this.lblIFoodTaxaOnline);
			this.gbIFood.Controls.Add(this.txtIFoodTaxaOnline);
			this.gbIFood.Controls.Add(this.btnIFoodAut);
			this.gbIFood.Controls.Add(this.label139);
			this.gbIFood.Controls.Add(this.cbIFoodMoeda);
			this.gbIFood.Controls.Add(this.label138);
			this.gbIFood.Controls.Add(this.txtIFoodTaxa);
			this.gbIFood.Location = new System.Drawing.Point(310, 22);
			this.gbIFood.Name = "gbIFood";
			this.gbIFood.Size = new System.Drawing.Size(245, 294);
			this.gbIFood.TabIndex = 2;
			this.gbIFood.TabStop = false;
			this.gbIFood.Text = "iFood";
			// 
			// ckbIFoodRecebePedidos
			// 
			this.ckbIFoodRecebePedidos.AutoSize = true;
			this.ckbIFoodRecebePedidos.Location = new System.Drawing.Point(15, 32);
			this.ckbIFoodRecebePedidos.Name = "ckbIFoodRecebePedidos";
			this.ckbIFoodRecebePedidos.Size = new System.Drawing.Size(148, 17);
			this.ckbIFoodRecebePedidos.TabIndex = 1;
			this.ckbIFoodRecebePedidos.Text = "Recebe pedidos do iFood";
			this.ckbIFoodRecebePedidos.UseVisualStyleBackColor = true;
			// 
			// lblIFoodTaxaOnline
			// 
			this.lblIFoodTaxaOnline.AutoSize = true;
			this.lblIFoodTaxaOnline.Location = new System.Drawing.Point(12, 112);
			this.lblIFoodTaxaOnline.Name = "lblIFoodTaxaOnline";
			this.lblIFoodTaxaOnline.Size = new System.Drawing.Size(132, 13);
			this.lblIFoodTaxaOnline.TabIndex = 90;
			this.lblIFoodTaxaOnline.Text = "Taxa pagamento online: %";
			// 
			// txtIFoodTaxaOnline
			// 
			this.txtIFoodTaxaOnline.Cor = true;
			this.txtIFoodTaxaOnline.DecimalConverte = true;
			this.txtIFoodTaxaOnline.DecimalFormat = "0.00";
			this.txtIFoodTaxaOnline.Location = new System.Drawing.Point(150, 109);
			this.txtIFoodTaxaOnline.Name = "txtIFoodTaxaOnline";
			this.txtIFoodTaxaOnline.Size = new System.Drawing.Size(60, 20);
			this.txtIFoodTaxaOnline.TabIndex = 3;
			this.txtIFoodTaxaOnline.TabSend = true;
			this.txtIFoodTaxaOnline.Text = "3,5";
			// 
			// btnIFoodAut
			// 
			this.btnIFoodAut.Location = new System.Drawing.Point(27, 238);
			this.btnIFoodAut.Name = "btnIFoodAut";
			this.btnIFoodAut.Size = new System.Drawing.Size(184, 39);
			this.btnIFoodAut.TabIndex = 10;
			this.btnIFoodAut.Text = "Testar autenticação";
			this.btnIFoodAut.UseVisualStyleBackColor = true;
			this.btnIFoodAut.Click += new System.EventHandler(this.btnIFoodAut_Click);
			// 
			// label139
			// 
			this.label139.AutoSize = true;
			this.label139.Location = new System.Drawing.Point(12, 71);
			this.label139.Name = "label139";
			this.label139.Size = new System.Drawing.Size(45, 13);
			this.label139.TabIndex = 80;
			this.label139.Text = "Taxa: %";
			// 
			// cbIFoodMoeda
			// 
			this.cbIFoodMoeda.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbIFoodMoeda.FormattingEnabled = true;
			this.cbIFoodMoeda.ItemsFromFile = false;
			this.cbIFoodMoeda.Location = new System.Drawing.Point(15, 169);
			this.cbIFoodMoeda.Name = "cbIFoodMoeda";
			this.cbIFoodMoeda.Size = new System.Drawing.Size(195, 21);
			this.cbIFoodMoeda.TabIndex = 4;
			// 
			// label138
			// 
			this.label138.AutoSize = true;
			this.label138.Location = new System.Drawing.Point(12, 153);
			this.label138.Name = "label138";
			this.label138.Size = new System.Drawing.Size(138, 13);
			this.label138.TabIndex = 81;
			this.label138.Text = "Moeda Recebimento iFood:";
			// 
			// txtIFoodTaxa
			// 
			this.txtIFoodTaxa.Cor = true;
			this.txtIFoodTaxa.DecimalConverte = true;
			this.txtIFoodTaxa.DecimalFormat = "0.00";
			this.txtIFoodTaxa.Location = new System.Drawing.Point(63, 68);
			this.txtIFoodTaxa.Name = "txtIFoodTaxa";
			this.txtIFoodTaxa.Size = new System.Drawing.Size(49, 20);
			this.txtIFoodTaxa.TabIndex = 2;
			this.txtIFoodTaxa.TabSend = true;
			this.txtIFoodTaxa.Text = "27";
			// 
			// tabTecladinho
			// 
			this.tabTecladinho.Controls.Add(this.pictureBox1);
			this.tabTecladinho.Controls.Add(this.label94);
			this.tabTecladinho.Controls.Add(this.label61);
			this.tabTecladinho.Controls.Add(this.label9);
			this.tabTecladinho.Controls.Add(this.label60);
			this.tabTecladinho.Controls.Add(this.cbImpressoraTerminal);
			this.tabTecladinho.Controls.Add(this.dtgTerminais);
			this.tabTecladinho.Controls.Add(this.ckbTermIdentificaFunc);
			this.tabTecladinho.Controls.Add(this.ckbTecladinho);
			this.tabTecladinho.Controls.Add(this.txtNTerminais);
			this.tabTecladinho.Controls.Add(this.label5);
			this.tabTecladinho.Controls.Add(this.pictureBox3);
			this.tabTecladinho.Controls.Add(this.pictureBox2);
			this.tabTecladinho.Location = new System.Drawing.Point(4, 22);
			this.tabTecladinho.Name = "tabTecladinho";
			this.tabTecladinho.Padding = new System.Windows.Forms.Padding(3);
			this.tabTecladinho.Size = new System.Drawing.Size(817, 512);
			this.tabTecladinho.TabIndex = 0;
			this.tabTecladinho.Text = "Tecladinho";
			this.tabTecladinho.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::Telas.Properties.Resources.mt4x201;
			this.pictureBox1.Location = new System.Drawing.Point(22, 358);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(134, 132);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 40;
			this.pictureBox1.TabStop = false;
			// 
			// label94
			// 
			this.label94.AutoSize = true;
			this.label94.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label94.Location = new System.Drawing.Point(356, 330);
			this.label94.Name = "label94";
			this.label94.Size = new System.Drawing.Size(88, 25);
			this.label94.TabIndex = 39;
			this.label94.Text = "Willtech";
			// 
			// label61
			// 
			this.label61.AutoSize = true;
			this.label61.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label61.Location = new System.Drawing.Point(185, 330);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(76, 25);
			this.label61.TabIndex = 38;
			this.label61.Text = "Gertec";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.Location = new System.Drawing.Point(18, 330);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(78, 25);
			this.label9.TabIndex = 37;
			this.label9.Text = "Willbor";
			// 
			// label60
			// 
			this.label60.AutoSize = true;
			this.label60.Location = new System.Drawing.Point(19, 141);
			this.label60.Name = "label60";
			this.label60.Size = new System.Drawing.Size(61, 13);
			this.label60.TabIndex = 33;
			this.label60.Text = "Impressora:";
			// 
			// cbImpressoraTerminal
			// 
			this.cbImpressoraTerminal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbImpressoraTerminal.FormattingEnabled = true;
			this.cbImpressoraTerminal.Location = new System.Drawing.Point(86, 136);
			this.cbImpressoraTerminal.Name = "cbImpressoraTerminal";
			this.cbImpressoraTerminal.Size = new System.Drawing.Size(121, 21);
			this.cbImpressoraTerminal.TabIndex = 4;
			// 
			// dtgTerminais
			// 
			this.dtgTerminais.AllowUserToAddRows = false;
			this.dtgTerminais.AllowUserToDeleteRows = false;
			this.dtgTerminais.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dtgTerminais.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPossuiPeriferico,
            this.colModeloBalanca,
            this.colPodutoPadrao,
            this.colModelo});
			this.dtgTerminais.Location = new System.Drawing.Point(293, 22);
			this.dtgTerminais.Name = "dtgTerminais";
			this.dtgTerminais.Size = new System.Drawing.Size(477, 230);
			this.dtgTerminais.TabIndex = 5;
			this.dtgTerminais.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtgTerminais_DataError);
			// 
			// colPossuiPeriferico
			// 
			this.colPossuiPeriferico.HeaderText = "Possui Periferico";
			this.colPossuiPeriferico.Name = "colPossuiPeriferico";
			// 
			// colModeloBalanca
			// 
			this.colModeloBalanca.HeaderText = "Balanca";
			this.colModeloBalanca.Name = "colModeloBalanca";
			// 
			// colPodutoPadrao
			// 
			this.colPodutoPadrao.HeaderText = "Produto Padrao";
			this.colPodutoPadrao.Name = "colPodutoPadrao";
			this.colPodutoPadrao.Width = 120;
			// 
			// colModelo
			// 
			this.colModelo.HeaderText = "Modelo";
			this.colModelo.Items.AddRange(new object[] {
            "Wilbor",
            "Willtech",
            "Gertec"});
			this.colModelo.Name = "colModelo";
			// 
			// ckbTermIdentificaFunc
			// 
			this.ckbTermIdentificaFunc.AutoSize = true;
			this.ckbTermIdentificaFunc.Location = new System.Drawing.Point(22, 100);
			this.ckbTermIdentificaFunc.Name = "ckbTermIdentificaFunc";
			this.ckbTermIdentificaFunc.Size = new System.Drawing.Size(176, 17);
			this.ckbTermIdentificaFunc.TabIndex = 3;
			this.ckbTermIdentificaFunc.Text = "Identifica Funcionário na Venda";
			this.ckbTermIdentificaFunc.UseVisualStyleBackColor = true;
			// 
			// ckbTecladinho
			// 
			this.ckbTecladinho.AutoSize = true;
			this.ckbTecladinho.Location = new System.Drawing.Point(22, 22);
			this.ckbTecladinho.Name = "ckbTecladinho";
			this.ckbTecladinho.Size = new System.Drawing.Size(113, 17);
			this.ckbTecladinho.TabIndex = 1;
			this.ckbTecladinho.Text = "Possui Tecladinho";
			this.ckbTecladinho.UseVisualStyleBackColor = true;
			// 
			// txtNTerminais
			// 
			this.txtNTerminais.Location = new System.Drawing.Point(109, 58);
			this.txtNTerminais.Mask = "99";
			this.txtNTerminais.Name = "txtNTerminais";
			this.txtNTerminais.Size = new System.Drawing.Size(26, 20);
			this.txtNTerminais.TabIndex = 2;
			this.txtNTerminais.Leave += new System.EventHandler(this.txtNTerminais_Leave);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(19, 61);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(85, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "Nº de Terminais:";
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = global::Telas.Properties.Resources.willtech;
			this.pictureBox3.Location = new System.Drawing.Point(361, 358);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(134, 132);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox3.TabIndex = 36;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::Telas.Properties.Resources.MT_721_1;
			this.pictureBox2.Location = new System.Drawing.Point(190, 358);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(134, 132);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox2.TabIndex = 35;
			this.pictureBox2.TabStop = false;
			// 
			// ckEst
			// 
			this.ckEst.AutoSize = true;
			this.ckEst.Location = new System.Drawing.Point(314, 28);
			this.ckEst.Name = "ckEst";
			this.ckEst.Size = new System.Drawing.Size(115, 30);
			this.ckEst.TabIndex = 6;
			this.ckEst.Text = "Salvar Mac.txt no \r\ndiretório do usuário";
			this.ckEst.UseVisualStyleBackColor = true;
			// 
			// txtMac
			// 
			this.txtMac.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtMac.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtMac.Location = new System.Drawing.Point(91, 28);
			this.txtMac.Name = "txtMac";
			this.txtMac.Size = new System.Drawing.Size(161, 31);
			this.txtMac.TabIndex = 2;
			// 
			// btnPegaMac
			// 
			this.btnPegaMac.Image = ((System.Drawing.Image)(resources.GetObject("btnPegaMac.Image")));
			this.btnPegaMac.Location = new System.Drawing.Point(258, 24);
			this.btnPegaMac.Name = "btnPegaMac";
			this.btnPegaMac.Size = new System.Drawing.Size(50, 38);
			this.btnPegaMac.TabIndex = 3;
			this.toolTip1.SetToolTip(this.btnPegaMac, "Busca o MAC desse PC");
			this.btnPegaMac.UseVisualStyleBackColor = true;
			this.btnPegaMac.Click += new System.EventHandler(this.btnPegaMac_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(22, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 25);
			this.label2.TabIndex = 3;
			this.label2.Text = "MAC:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(536, 31);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 25);
			this.label3.TabIndex = 5;
			this.label3.Text = "Nome:";
			// 
			// txtNome
			// 
			this.txtNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNome.Location = new System.Drawing.Point(616, 28);
			this.txtNome.Name = "txtNome";
			this.txtNome.Size = new System.Drawing.Size(170, 31);
			this.txtNome.TabIndex = 4;
			// 
			// tabImpressoras
			// 
			this.tabImpressoras.Controls.Add(this.splitImpressora);
			this.tabImpressoras.Location = new System.Drawing.Point(4, 22);
			this.tabImpressoras.Name = "tabImpressoras";
			this.tabImpressoras.Padding = new System.Windows.Forms.Padding(3);
		}
    }
}
