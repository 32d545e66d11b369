using CTRL;

namespace Telas {
	partial class frmParametros {
		#region Windows Form Designer generated code
		private void InitializeComponentPart2() {
			this.txtPdvTempoPopup.Size = new System.Drawing.Size(48, 20);
			this.txtPdvTempoPopup.TabIndex = 21;
			this.toolTip1.SetToolTip(this.txtPdvTempoPopup, "Após o tempo configurado pesquisa os produtos e exibe o resultado.");
						this.txtPDVConfirmaVenda.Cor = true;
			this.txtPDVConfirmaVenda.DecimalConverte = true;
			this.txtPDVConfirmaVenda.DecimalFormat = "0.00";
			this.txtPDVConfirmaVenda.Location = new System.Drawing.Point(661, 119);
			this.txtPDVConfirmaVenda.Name = "txtPDVConfirmaVenda";
			this.txtPDVConfirmaVenda.Size = new System.Drawing.Size(91, 20);
			this.txtPDVConfirmaVenda.TabIndex = 22;
			this.txtPDVConfirmaVenda.TabSend = true;
						this.label142.AutoSize = true;
			this.label142.Location = new System.Drawing.Point(394, 122);
			this.label142.Name = "label142";
			this.label142.Size = new System.Drawing.Size(261, 13);
			this.label142.TabIndex = 109;
			this.label142.Text = "Pede confimação quando valor do produto superior à:";
			// 
			// tabDelivery
			// 
			this.tabDelivery.Controls.Add(this.label136);
			this.tabDelivery.Controls.Add(this.label135);
			this.tabDelivery.Controls.Add(this.label121);
			this.tabDelivery.Controls.Add(this.label132);
			this.tabDelivery.Controls.Add(this.label79);
			this.tabDelivery.Controls.Add(this.txtPDVEntregadorComissao);
			this.tabDelivery.Controls.Add(this.txtPDVEntregadorValorFixo);
			this.tabDelivery.Controls.Add(this.ckbPdvDelivery);
			this.tabDelivery.Controls.Add(this.txtDDD);
			this.tabDelivery.Controls.Add(this.txtEntregaAuto);
			this.tabDelivery.Controls.Add(this.txtSomaCodCli);
			this.tabDelivery.Location = new System.Drawing.Point(4, 22);
			this.tabDelivery.Name = "tabDelivery";
			this.tabDelivery.Padding = new System.Windows.Forms.Padding(3);
			this.tabDelivery.Size = new System.Drawing.Size(803, 460);
			this.tabDelivery.TabIndex = 0;
			this.tabDelivery.Text = "Delivery";
			this.tabDelivery.UseVisualStyleBackColor = true;
			// 
			// label136
			// 
			this.label136.AutoSize = true;
			this.label136.Location = new System.Drawing.Point(22, 68);
			this.label136.Name = "label136";
			this.label136.Size = new System.Drawing.Size(70, 13);
			this.label136.TabIndex = 110;
			this.label136.Text = "DDD padrão:";
			// 
			// label135
			// 
			this.label135.AutoSize = true;
			this.label135.Location = new System.Drawing.Point(22, 110);
			this.label135.Name = "label135";
			this.label135.Size = new System.Drawing.Size(138, 13);
			this.label135.TabIndex = 109;
			this.label135.Text = "Comanda inicial do delivery:";
			// 
			// label121
			// 
			this.label121.AutoSize = true;
			this.label121.Location = new System.Drawing.Point(22, 152);
			this.label121.Name = "label121";
			this.label121.Size = new System.Drawing.Size(174, 13);
			this.label121.TabIndex = 108;
			this.label121.Text = "Código do produto taxa de entrega:";
			// 
			// label132
			// 
			this.label132.AutoSize = true;
			this.label132.Location = new System.Drawing.Point(22, 194);
			this.label132.Name = "label132";
			this.label132.Size = new System.Drawing.Size(149, 13);
			this.label132.TabIndex = 107;
			this.label132.Text = "Valor fixo pago ao entregador:";
			// 
			// label79
			// 
			this.label79.AutoSize = true;
			this.label79.Location = new System.Drawing.Point(22, 236);
			this.label79.Name = "label79";
			this.label79.Size = new System.Drawing.Size(261, 13);
			this.label79.TabIndex = 105;
			this.label79.Text = "Porcentagem da taxa de entrega paga ao entregador:";
			// 
			// txtPDVEntregadorComissao
			// 
			this.txtPDVEntregadorComissao.AllowSpace = false;
			this.txtPDVEntregadorComissao.Location = new System.Drawing.Point(289, 233);
			this.txtPDVEntregadorComissao.Name = "txtPDVEntregadorComissao";
			this.txtPDVEntregadorComissao.OnlyNumber = true;
			this.txtPDVEntregadorComissao.Size = new System.Drawing.Size(39, 20);
			this.txtPDVEntregadorComissao.TabIndex = 6;
			// 
			// txtPDVEntregadorValorFixo
			// 
			this.txtPDVEntregadorValorFixo.Cor = true;
			this.txtPDVEntregadorValorFixo.DecimalConverte = true;
			this.txtPDVEntregadorValorFixo.DecimalFormat = "0.00";
			this.txtPDVEntregadorValorFixo.Location = new System.Drawing.Point(177, 191);
			this.txtPDVEntregadorValorFixo.Name = "txtPDVEntregadorValorFixo";
			this.txtPDVEntregadorValorFixo.Size = new System.Drawing.Size(39, 20);
			this.txtPDVEntregadorValorFixo.TabIndex = 5;
			this.txtPDVEntregadorValorFixo.TabSend = true;
			// 
			// ckbPdvDelivery
			// 
			this.ckbPdvDelivery.AutoSize = true;
			this.ckbPdvDelivery.Location = new System.Drawing.Point(22, 22);
			this.ckbPdvDelivery.Name = "ckbPdvDelivery";
			this.ckbPdvDelivery.Size = new System.Drawing.Size(100, 17);
			this.ckbPdvDelivery.TabIndex = 1;
			this.ckbPdvDelivery.Text = "Permite delivery";
			this.ckbPdvDelivery.UseVisualStyleBackColor = true;
			this.ckbPdvDelivery.CheckedChanged += new System.EventHandler(this.ckbIdentificaCliente_CheckedChanged);
			// 
			// txtDDD
			// 
			this.txtDDD.AllowSpace = false;
			this.txtDDD.Location = new System.Drawing.Point(98, 65);
			this.txtDDD.Name = "txtDDD";
			this.txtDDD.OnlyNumber = true;
			this.txtDDD.Size = new System.Drawing.Size(57, 20);
			this.txtDDD.TabIndex = 2;
			this.toolTip1.SetToolTip(this.txtDDD, "Na pesquisa de clientes no PDV não é necessário digitar o DDD configurado. Para os demais DDD digite 0 em seguida o número do DDD.");
			// 
			// txtEntregaAuto
			// 
			this.txtEntregaAuto.AllowSpace = false;
			this.txtEntregaAuto.Location = new System.Drawing.Point(202, 148);
			this.txtEntregaAuto.Name = "txtEntregaAuto";
			this.txtEntregaAuto.OnlyNumber = true;
			this.txtEntregaAuto.Size = new System.Drawing.Size(57, 20);
			this.txtEntregaAuto.TabIndex = 4;
			// 
			// txtSomaCodCli
			// 
			this.txtSomaCodCli.AllowSpace = false;
			this.txtSomaCodCli.Location = new System.Drawing.Point(166, 108);
			this.txtSomaCodCli.Name = "txtSomaCodCli";
			this.txtSomaCodCli.OnlyNumber = true;
			this.txtSomaCodCli.Size = new System.Drawing.Size(57, 20);
			this.txtSomaCodCli.TabIndex = 3;
			this.toolTip1.SetToolTip(this.txtSomaCodCli, "Comanda em que o delivery inicia para não misturar com as comandas de consumo int" +
					"erno. Esse número deve ser idêntico em todos os PDVs.");
			// 
			// tabPizzaria
			// 
			this.tabPizzaria.Controls.Add(this.rdPDVPrecoMedio);
			this.tabPizzaria.Controls.Add(this.rdPDVPrecoMax);
			this.tabPizzaria.Controls.Add(this.ckbExibeTabPreco);
			this.tabPizzaria.Location = new System.Drawing.Point(4, 22);
			this.tabPizzaria.Name = "tabPizzaria";
			this.tabPizzaria.Padding = new System.Windows.Forms.Padding(3);
			this.tabPizzaria.Size = new System.Drawing.Size(803, 460);
			this.tabPizzaria.TabIndex = 1;
			this.tabPizzaria.Text = "Pizzaria";
			this.tabPizzaria.UseVisualStyleBackColor = true;
			// 
			// rdPDVPrecoMedio
			// 
			this.rdPDVPrecoMedio.AutoSize = true;
			this.rdPDVPrecoMedio.Location = new System.Drawing.Point(22, 100);
			this.rdPDVPrecoMedio.Name = "rdPDVPrecoMedio";
			this.rdPDVPrecoMedio.Size = new System.Drawing.Size(249, 17);
			this.rdPDVPrecoMedio.TabIndex = 3;
			this.rdPDVPrecoMedio.Text = "Preço da pizza é a média do preço dos sabores";
			this.rdPDVPrecoMedio.UseVisualStyleBackColor = true;
			// 
			// rdPDVPrecoMax
			// 
			this.rdPDVPrecoMax.AutoSize = true;
			this.rdPDVPrecoMax.Checked = true;
			this.rdPDVPrecoMax.Location = new System.Drawing.Point(22, 61);
			this.rdPDVPrecoMax.Name = "rdPDVPrecoMax";
			this.rdPDVPrecoMax.Size = new System.Drawing.Size(235, 17);
			this.rdPDVPrecoMax.TabIndex = 2;
			this.rdPDVPrecoMax.TabStop = true;
			this.rdPDVPrecoMax.Text = "Preço da pizza é o preço do sabor mais caro";
			this.rdPDVPrecoMax.UseVisualStyleBackColor = true;
			// 
			// ckbExibeTabPreco
			// 
			this.ckbExibeTabPreco.AutoSize = true;
			this.ckbExibeTabPreco.Location = new System.Drawing.Point(22, 22);
			this.ckbExibeTabPreco.Name = "ckbExibeTabPreco";
			this.ckbExibeTabPreco.Size = new System.Drawing.Size(362, 17);
			this.ckbExibeTabPreco.TabIndex = 1;
			this.ckbExibeTabPreco.Text = "Exibe as opções de tamanho(tabelas de preço) na pesquisa do produto";
			this.ckbExibeTabPreco.UseVisualStyleBackColor = true;
			// 
			// tabBarzinho
			// 
			this.tabBarzinho.Controls.Add(this.label19);
			this.tabBarzinho.Controls.Add(this.txtCouvert);
			this.tabBarzinho.Controls.Add(this.ckbCobraPorcento);
			this.tabBarzinho.Controls.Add(this.txtPorcento);
			this.tabBarzinho.Controls.Add(this.ckbMesaIgualCmd);
			this.tabBarzinho.Controls.Add(this.ckbCaixaPagamentoParcial);
			this.tabBarzinho.Controls.Add(this.ckbPDVDivideLugar);
			this.tabBarzinho.Location = new System.Drawing.Point(4, 22);
			this.tabBarzinho.Name = "tabBarzinho";
			this.tabBarzinho.Size = new System.Drawing.Size(803, 460);
			this.tabBarzinho.TabIndex = 2;
			this.tabBarzinho.Text = "Buteco";
			this.tabBarzinho.UseVisualStyleBackColor = true;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(21, 177);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(136, 13);
			this.label19.TabIndex = 106;
			this.label19.Text = "Código do produto couvert:";
			// 
			// txtCouvert
			// 
			this.txtCouvert.AllowSpace = false;
			this.txtCouvert.Location = new System.Drawing.Point(163, 174);
			this.txtCouvert.Name = "txtCouvert";
			this.txtCouvert.OnlyNumber = true;
			this.txtCouvert.Size = new System.Drawing.Size(100, 20);
			this.txtCouvert.TabIndex = 105;
			// 
			// ckbCobraPorcento
			// 
			this.ckbCobraPorcento.AutoSize = true;
			this.ckbCobraPorcento.Location = new System.Drawing.Point(22, 22);
			this.ckbCobraPorcento.Name = "ckbCobraPorcento";
			this.ckbCobraPorcento.Size = new System.Drawing.Size(175, 17);
			this.ckbCobraPorcento.TabIndex = 1;
			this.ckbCobraPorcento.Text = "Cobra porcentagem do garçom:";
			this.ckbCobraPorcento.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ckbCobraPorcento.UseVisualStyleBackColor = true;
			// 
			// txtPorcento
			// 
			this.txtPorcento.AllowSpace = false;
			this.txtPorcento.Location = new System.Drawing.Point(200, 20);
			this.txtPorcento.Name = "txtPorcento";
			this.txtPorcento.OnlyNumber = true;
			this.txtPorcento.Size = new System.Drawing.Size(100, 20);
			this.txtPorcento.TabIndex = 2;
			this.toolTip1.SetToolTip(this.txtPorcento, "Cobra porcentagem do garçom. É necessário ativar em cada produto a opção \"Paga ser" +
					"viço garçom\".");
			// 
			// ckbMesaIgualCmd
			// 
			this.ckbMesaIgualCmd.AutoSize = true;
			this.ckbMesaIgualCmd.Location = new System.Drawing.Point(22, 61);
			this.ckbMesaIgualCmd.Name = "ckbMesaIgualCmd";
			this.ckbMesaIgualCmd.Size = new System.Drawing.Size(162, 17);
			this.ckbMesaIgualCmd.TabIndex = 3;
			this.ckbMesaIgualCmd.Text = "Trabalha apenas com MESA";
			this.toolTip1.SetToolTip(this.ckbMesaIgualCmd, "Trabalha apenas com mesa, sem comandas. Quando imprime a produção não pede o loca" +
					"l onde vai ser entregue o produto.");
			this.ckbMesaIgualCmd.UseVisualStyleBackColor = true;
			// 
			// ckbCaixaPagamentoParcial
			// 
			this.ckbCaixaPagamentoParcial.AutoSize = true;
			this.ckbCaixaPagamentoParcial.Location = new System.Drawing.Point(22, 139);
			this.ckbCaixaPagamentoParcial.Name = "ckbCaixaPagamentoParcial";
			this.ckbCaixaPagamentoParcial.Size = new System.Drawing.Size(158, 17);
			this.ckbCaixaPagamentoParcial.TabIndex = 104;
			this.ckbCaixaPagamentoParcial.Text = "Salva formas de pagamento";
			this.ckbCaixaPagamentoParcial.UseVisualStyleBackColor = true;
			// 
			// ckbPDVDivideLugar
			// 
			this.ckbPDVDivideLugar.AutoSize = true;
			this.ckbPDVDivideLugar.Location = new System.Drawing.Point(22, 100);
			this.ckbPDVDivideLugar.Name = "ckbPDVDivideLugar";
			this.ckbPDVDivideLugar.Size = new System.Drawing.Size(244, 17);
			this.ckbPDVDivideLugar.TabIndex = 4;
			this.ckbPDVDivideLugar.Text = "Exibe o número da cadeira em relação à mesa";
			this.ckbPDVDivideLugar.UseVisualStyleBackColor = true;
			// 
			// tabDescontoMassa
			// 
			this.tabDescontoMassa.Controls.Add(this.label154);
			this.tabDescontoMassa.Controls.Add(this.label115);
			this.tabDescontoMassa.Controls.Add(this.txtPDVDescontoCodigosProdutos);
			this.tabDescontoMassa.Controls.Add(this.label6);
			this.tabDescontoMassa.Controls.Add(this.txtPDVDesconto);
			this.tabDescontoMassa.Location = new System.Drawing.Point(4, 22);
			this.tabDescontoMassa.Name = "tabDescontoMassa";
			this.tabDescontoMassa.Padding = new System.Windows.Forms.Padding(3);
			this.tabDescontoMassa.Size = new System.Drawing.Size(803, 460);
			this.tabDescontoMassa.TabIndex = 3;
			this.tabDescontoMassa.Text = "Desconto em massa";
			this.tabDescontoMassa.UseVisualStyleBackColor = true;
			// 
			// label154
			// 
			this.label154.AutoSize = true;
			this.label154.Location = new System.Drawing.Point(22, 22);
			this.label154.Name = "label154";
			this.label154.Size = new System.Drawing.Size(386, 13);
			this.label154.TabIndex = 95;
			this.label154.Text = "No PDV ao clicar ALT + D aplica o desconto em todos os códigos configurados.";
			// 
			// label115
			// 
			this.label115.AutoSize = true;
			this.label115.Location = new System.Drawing.Point(22, 57);
			this.label115.Name = "label115";
			this.label115.Size = new System.Drawing.Size(256, 13);
			this.label115.TabIndex = 94;
			this.label115.Text = "Código dos produtos (separados por ponto e virgula):";
			// 
			// txtPDVDescontoCodigosProdutos
			// 
			this.txtPDVDescontoCodigosProdutos.AllowSpace = false;
			this.txtPDVDescontoCodigosProdutos.Location = new System.Drawing.Point(22, 73);
			this.txtPDVDescontoCodigosProdutos.Name = "txtPDVDescontoCodigosProdutos";
			this.txtPDVDescontoCodigosProdutos.OnlyNumber = false;
			this.txtPDVDescontoCodigosProdutos.Size = new System.Drawing.Size(377, 20);
			this.txtPDVDescontoCodigosProdutos.TabIndex = 1;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(22, 118);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(135, 13);
			this.label6.TabIndex = 92;
			this.label6.Text = "Porcentagem de desconto:";
			// 
			// txtPDVDesconto
			// 
			this.txtPDVDesconto.AllowSpace = false;
			this.txtPDVDesconto.Location = new System.Drawing.Point(163, 115);
			this.txtPDVDesconto.Name = "txtPDVDesconto";
			this.txtPDVDesconto.OnlyNumber = true;
			this.txtPDVDesconto.Size = new System.Drawing.Size(64, 20);
			this.txtPDVDesconto.TabIndex = 2;
			// 
			// tabTouchScreen
			// 
			this.tabTouchScreen.Controls.Add(this.txtTSNumCol);
			this.tabTouchScreen.Controls.Add(this.ckbTouchScreen);
			this.tabTouchScreen.Controls.Add(this.label82);
			this.tabTouchScreen.Location = new System.Drawing.Point(4, 22);
			this.tabTouchScreen.Name = "tabTouchScreen";
			this.tabTouchScreen.Padding = new System.Windows.Forms.Padding(3);
			this.tabTouchScreen.Size = new System.Drawing.Size(803, 460);
			this.tabTouchScreen.TabIndex = 4;
			this.tabTouchScreen.Text = "Touch Screen";
			this.tabTouchScreen.UseVisualStyleBackColor = true;
			// 
			// txtTSNumCol
			// 
			this.txtTSNumCol.AllowSpace = false;
			this.txtTSNumCol.Location = new System.Drawing.Point(243, 63);
			this.txtTSNumCol.Name = "txtTSNumCol";
			this.txtTSNumCol.OnlyNumber = true;
			this.txtTSNumCol.Size = new System.Drawing.Size(52, 20);
			this.txtTSNumCol.TabIndex = 2;
			// 
			// ckbTouchScreen
			// 
			this.ckbTouchScreen.AutoSize = true;
			this.ckbTouchScreen.Location = new System.Drawing.Point(22, 22);
			this.ckbTouchScreen.Name = "ckbTouchScreen";
			this.ckbTouchScreen.Size = new System.Drawing.Size(98, 17);
			this.ckbTouchScreen.TabIndex = 1;
			this.ckbTouchScreen.Text = "É touch screen";
			this.ckbTouchScreen.UseVisualStyleBackColor = true;
			// 
			// label82
			// 
			this.label82.AutoSize = true;
			this.label82.Location = new System.Drawing.Point(19, 66);
			this.label82.Name = "label82";
			this.label82.Size = new System.Drawing.Size(218, 13);
			this.label82.TabIndex = 20;
			this.label82.Text = "Número de colunas para o grupo e produtos:";
			// 
			// tabOrcamento
			// 
			this.tabOrcamento.Controls.Add(this.txtOrcNumDias);
			this.tabOrcamento.Controls.Add(this.ckbPDVOrcamento);
			this.tabOrcamento.Controls.Add(this.label111);
			this.tabOrcamento.Location = new System.Drawing.Point(4, 22);
			this.tabOrcamento.Name = "tabOrcamento";
			this.tabOrcamento.Padding = new System.Windows.Forms.Padding(3);
			this.tabOrcamento.Size = new System.Drawing.Size(803, 460);
			this.tabOrcamento.TabIndex = 5;
			this.tabOrcamento.Text = "Orçamento";
			this.tabOrcamento.UseVisualStyleBackColor = true;
			// 
			// txtOrcNumDias
			// 
			this.txtOrcNumDias.Location = new System.Drawing.Point(235, 57);
			this.txtOrcNumDias.Name = "txtOrcNumDias";
			this.txtOrcNumDias.Size = new System.Drawing.Size(47, 20);
			this.txtOrcNumDias.TabIndex = 2;
			this.toolTip1.SetToolTip(this.txtOrcNumDias, "Após o prazo configurado o sistema remove os descontos e atualiza o preços dos pr" +
					"odutos.");
			// 
			// ckbPDVOrcamento
			// 
			this.ckbPDVOrcamento.AutoSize = true;
			this.ckbPDVOrcamento.Location = new System.Drawing.Point(22, 22);
			this.ckbPDVOrcamento.Name = "ckbPDVOrcamento";
			this.ckbPDVOrcamento.Size = new System.Drawing.Size(114, 17);
			this.ckbPDVOrcamento.TabIndex = 1;
			this.ckbPDVOrcamento.Text = "Permite orçamento";
			this.ckbPDVOrcamento.UseVisualStyleBackColor = true;
			// 
			// label111
			// 
			this.label111.AutoSize = true;
			this.label111.Location = new System.Drawing.Point(19, 60);
			this.label111.Name = "label111";
			this.label111.Size = new System.Drawing.Size(210, 13);
			this.label111.TabIndex = 31;
			this.label111.Text = "Número de dias de validade do orçamento:";
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.ckbPermiteVendaPreco);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.txtProdVendPreco);
			this.tabPage1.Controls.Add(this.ckbAlteraDescricao);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(803, 460);
			this.tabPage1.TabIndex = 6;
			this.tabPage1.Text = "Venda no preço";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// ckbPermiteVendaPreco
			// 
			this.ckbPermiteVendaPreco.AutoSize = true;
			this.ckbPermiteVendaPreco.Location = new System.Drawing.Point(22, 22);
			this.ckbPermiteVendaPreco.Name = "ckbPermiteVendaPreco";
			this.ckbPermiteVendaPreco.Size = new System.Drawing.Size(150, 17);
			this.ckbPermiteVendaPreco.TabIndex = 4;
			this.ckbPermiteVendaPreco.Text = "Permite vender pelo preço";
			this.ckbPermiteVendaPreco.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(19, 63);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(191, 13);
			this.label4.TabIndex = 71;
			this.label4.Text = "Código do produto vendido pelo preço:";
			// 
			// txtProdVendPreco
			// 
			this.txtProdVendPreco.AllowSpace = false;
			this.txtProdVendPreco.Location = new System.Drawing.Point(216, 60);
			this.txtProdVendPreco.Name = "txtProdVendPreco";
			this.txtProdVendPreco.OnlyNumber = true;
			this.txtProdVendPreco.Size = new System.Drawing.Size(100, 20);
			this.txtProdVendPreco.TabIndex = 6;
			// 
			// ckbAlteraDescricao
			// 
			this.ckbAlteraDescricao.AutoSize = true;
			this.ckbAlteraDescricao.Location = new System.Drawing.Point(178, 22);
			this.ckbAlteraDescricao.Name = "ckbAlteraDescricao";
			this.ckbAlteraDescricao.Size = new System.Drawing.Size(142, 17);
			this.ckbAlteraDescricao.TabIndex = 5;
			this.ckbAlteraDescricao.Text = "Permite alterar descrição";
			this.ckbAlteraDescricao.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.ckbTaxaEntregaNuvem);
			this.tabPage2.Controls.Add(this.ckbPDVEstoqueNuvem);
			this.tabPage2.Controls.Add(this.ckbNFCeNuvem);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(803, 460);
			this.tabPage2.TabIndex = 7;
			this.tabPage2.Text = "Nuvem";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// ckbTaxaEntregaNuvem
			// 
			this.ckbTaxaEntregaNuvem.AutoSize = true;
			this.ckbTaxaEntregaNuvem.Location = new System.Drawing.Point(22, 62);
			this.ckbTaxaEntregaNuvem.Name = "ckbTaxaEntregaNuvem";
			this.ckbTaxaEntregaNuvem.Size = new System.Drawing.Size(177, 17);
			this.ckbTaxaEntregaNuvem.TabIndex = 111;
			this.ckbTaxaEntregaNuvem.Text = "Usa taxas de entrega da nuvem";
			this.ckbTaxaEntregaNuvem.UseVisualStyleBackColor = true;
			// 
			// ckbPDVEstoqueNuvem
			// 
			this.ckbPDVEstoqueNuvem.AutoSize = true;
			this.ckbPDVEstoqueNuvem.Location = new System.Drawing.Point(22, 22);
			this.ckbPDVEstoqueNuvem.Name = "ckbPDVEstoqueNuvem";
			this.ckbPDVEstoqueNuvem.Size = new System.Drawing.Size(136, 17);
			this.ckbPDVEstoqueNuvem.TabIndex = 115;
			this.ckbPDVEstoqueNuvem.Text = "Usa estoque da nuvem";
			this.ckbPDVEstoqueNuvem.UseVisualStyleBackColor = true;
			// 
			// ckbNFCeNuvem
			// 
			this.ckbNFCeNuvem.AutoSize = true;
			this.ckbNFCeNuvem.Location = new System.Drawing.Point(22, 102);
			this.ckbNFCeNuvem.Name = "ckbNFCeNuvem";
			this.ckbNFCeNuvem.Size = new System.Drawing.Size(257, 17);
			this.ckbNFCeNuvem.TabIndex = 116;
			this.ckbNFCeNuvem.Text = "Emite NFCe na nuvem (necessário para o SPED)";
			this.ckbNFCeNuvem.UseVisualStyleBackColor = true;
			//
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.label25);
			this.tabPage4.Controls.Add(this.txtLimite);
			this.tabPage4.Controls.Add(this.panel1);			
			this.tabPage4.Controls.Add(this.ckbPDVExibeImagens);
			this.tabPage4.Controls.Add(this.ckbDescricaoResumida);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(803, 460);
			this.tabPage4.TabIndex = 9;
			this.tabPage4.Text = "Layout";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(19, 102);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(73, 13);
			this.label25.TabIndex = 117;
			this.label25.Text = "Limite da lista:";
			// 
			// txtLimite
			// 
			this.txtLimite.AllowSpace = false;
			this.txtLimite.Location = new System.Drawing.Point(98, 99);
			this.txtLimite.Name = "txtLimite";
			this.txtLimite.OnlyNumber = true;
			this.txtLimite.Size = new System.Drawing.Size(100, 20);
			this.txtLimite.TabIndex = 3;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label101);
			this.panel1.Controls.Add(this.pbCustunCorPDV);
			this.panel1.Controls.Add(this.btnCorExportar);
			this.panel1.Controls.Add(this.btnCustonCor1PDV);
			this.panel1.Controls.Add(this.btnCustonCorTotalPDV);
			this.panel1.Controls.Add(this.btnCustonCor2PDV);
			this.panel1.Controls.Add(this.btnCustonPDVImagem);
			this.panel1.Controls.Add(this.cbCustonCorPDV);
			this.panel1.Controls.Add(this.txtCustonPDVImagem);
			this.panel1.Controls.Add(this.label100);
			this.panel1.Location = new System.Drawing.Point(6, 145);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(780, 324);
			this.panel1.TabIndex = 30;
			// 
			// label101
			// 
			this.label101.AutoSize = true;
			this.label101.Location = new System.Drawing.Point(17, 27);
			this.label101.Name = "label101";
			this.label101.Size = new System.Drawing.Size(72, 13);
			this.label101.TabIndex = 26;
			this.label101.Text = "Imagem PDV:";
			// 
			// pbCustunCorPDV
			// 
			this.pbCustunCorPDV.Location = new System.Drawing.Point(161, 50);
			this.pbCustunCorPDV.Name = "pbCustunCorPDV";
			this.pbCustunCorPDV.Size = new System.Drawing.Size(354, 262);
			this.pbCustunCorPDV.TabIndex = 20;
			this.pbCustunCorPDV.TabStop = false;
			this.pbCustunCorPDV.Paint += new System.Windows.Forms.PaintEventHandler(this.pbCustunCorPDV_Paint);
			// 
			// btnCorExportar
			// 
			this.btnCorExportar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCorExportar.Location = new System.Drawing.Point(521, 288);
			this.btnCorExportar.Name = "btnCorExportar";
			this.btnCorExportar.Size = new System.Drawing.Size(60, 24);
			this.btnCorExportar.TabIndex = 29;
			this.btnCorExportar.Text = "Exportar";
			this.btnCorExportar.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnCorExportar.UseVisualStyleBackColor = true;
			this.btnCorExportar.Click += new System.EventHandler(this.btnCorExportar_Click);
			// 
			// btnCustonCor1PDV
			// 
			this.btnCustonCor1PDV.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(40)))), ((int)(((byte)(65)))));
			this.btnCustonCor1PDV.FlatAppearance.BorderSize = 0;
			this.btnCustonCor1PDV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCustonCor1PDV.Location = new System.Drawing.Point(17, 112);
			this.btnCustonCor1PDV.Name = "btnCustonCor1PDV";
			this.btnCustonCor1PDV.Size = new System.Drawing.Size(138, 53);
			this.btnCustonCor1PDV.TabIndex = 21;
			this.btnCustonCor1PDV.Text = "Cor extremidade";
			this.btnCustonCor1PDV.UseVisualStyleBackColor = false;
			this.btnCustonCor1PDV.Click += new System.EventHandler(this.btnCustonCor1PDV_Click);
			// 
			// btnCustonCorTotalPDV
			// 
			this.btnCustonCorTotalPDV.BackColor = System.Drawing.Color.Red;
			this.btnCustonCorTotalPDV.FlatAppearance.BorderSize = 0;
			this.btnCustonCorTotalPDV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCustonCorTotalPDV.Location = new System.Drawing.Point(17, 258);
			this.btnCustonCorTotalPDV.Name = "btnCustonCorTotalPDV";
			this.btnCustonCorTotalPDV.Size = new System.Drawing.Size(138, 53);
			this.btnCustonCorTotalPDV.TabIndex = 28;
			this.btnCustonCorTotalPDV.Text = "Cor total";
			this.btnCustonCorTotalPDV.UseVisualStyleBackColor = false;
			this.btnCustonCorTotalPDV.Click += new System.EventHandler(this.btnCustonCorTotalPDV_Click);
			// 
			// btnCustonCor2PDV
			// 
			this.btnCustonCor2PDV.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(130)))), ((int)(((byte)(175)))));
			this.btnCustonCor2PDV.FlatAppearance.BorderSize = 0;
			this.btnCustonCor2PDV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCustonCor2PDV.Location = new System.Drawing.Point(17, 185);
			this.btnCustonCor2PDV.Name = "btnCustonCor2PDV";
			this.btnCustonCor2PDV.Size = new System.Drawing.Size(138, 53);
			this.btnCustonCor2PDV.TabIndex = 22;
			this.btnCustonCor2PDV.Text = "Cor centro";
			this.btnCustonCor2PDV.UseVisualStyleBackColor = false;
			this.btnCustonCor2PDV.Click += new System.EventHandler(this.btnCustonCor2PDV_Click);
			// 
			// btnCustonPDVImagem
			// 
			this.btnCustonPDVImagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCustonPDVImagem.Location = new System.Drawing.Point(740, 24);
			this.btnCustonPDVImagem.Name = "btnCustonPDVImagem";
			this.btnCustonPDVImagem.Size = new System.Drawing.Size(35, 20);
			this.btnCustonPDVImagem.TabIndex = 27;
			this.btnCustonPDVImagem.Text = ". . .";
			this.btnCustonPDVImagem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnCustonPDVImagem.UseVisualStyleBackColor = true;
			this.btnCustonPDVImagem.Click += new System.EventHandler(this.btnCustonPDVImagem_Click);
			// 
			// cbCustonCorPDV
			// 
			this.cbCustonCorPDV.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCustonCorPDV.FormattingEnabled = true;
			this.cbCustonCorPDV.Items.AddRange(new object[] {
            "",
            "Azul",
            "Verde",
            "Vermelho",
            "Laranja"});
			this.cbCustonCorPDV.Location = new System.Drawing.Point(20, 75);
			this.cbCustonCorPDV.Name = "cbCustonCorPDV";
			this.cbCustonCorPDV.Size = new System.Drawing.Size(131, 21);
			this.cbCustonCorPDV.TabIndex = 23;
			this.cbCustonCorPDV.SelectedIndexChanged += new System.EventHandler(this.cbCustonCorPDV_SelectedIndexChanged);
			// 
			// txtCustonPDVImagem
			// 
			this.txtCustonPDVImagem.Location = new System.Drawing.Point(95, 24);
			this.txtCustonPDVImagem.Name = "txtCustonPDVImagem";
			this.txtCustonPDVImagem.Size = new System.Drawing.Size(639, 20);
			this.txtCustonPDVImagem.TabIndex = 25;
			// 
			// label100
			// 
			this.label100.AutoSize = true;
			this.label100.Location = new System.Drawing.Point(17, 59);
			this.label100.Name = "label100";
			this.label100.Size = new System.Drawing.Size(114, 13);
			this.label100.TabIndex = 24;
			this.label100.Text = "Opções degrade PDV:";
			// 
			// ckbPDVExibeImagens
			// 
			this.ckbPDVExibeImagens.AutoSize = true;
			this.ckbPDVExibeImagens.Location = new System.Drawing.Point(22, 65);
			this.ckbPDVExibeImagens.Name = "ckbPDVExibeImagens";
			this.ckbPDVExibeImagens.Size = new System.Drawing.Size(148, 17);
			this.ckbPDVExibeImagens.TabIndex = 2;
			this.ckbPDVExibeImagens.Text = "Exibe imagens do produto";
			this.ckbPDVExibeImagens.UseVisualStyleBackColor = true;
			// 
			// ckbDescricaoResumida
			// 
			this.ckbDescricaoResumida.AutoSize = true;
			this.ckbDescricaoResumida.Location = new System.Drawing.Point(22, 22);
			this.ckbDescricaoResumida.Name = "ckbDescricaoResumida";
			this.ckbDescricaoResumida.Size = new System.Drawing.Size(192, 17);
			this.ckbDescricaoResumida.TabIndex = 1;
			this.ckbDescricaoResumida.Text = "Exibe a descrição do item resumida\r\n";
			this.toolTip1.SetToolTip(this.ckbDescricaoResumida, "Não exibe a segunda linha da descrição do item no PDV. Oculta o código do produto" +
					", data e hora da venda e nome do vendedor.");
			this.ckbDescricaoResumida.UseVisualStyleBackColor = true;
			// 
			// tabCaixa
			// 
			this.tabCaixa.Controls.Add(this.cbCaixaMoedaF9);
			this.tabCaixa.Controls.Add(this.label78);
			this.tabCaixa.Controls.Add(this.txtCaixaNumero);
			this.tabCaixa.Controls.Add(this.txtCaixaComanda);
			this.tabCaixa.Controls.Add(this.tabControl2);
			this.tabCaixa.Controls.Add(this.ckbCaixa);
			this.tabCaixa.Controls.Add(this.label22);
			this.tabCaixa.Controls.Add(this.label21);
			this.tabCaixa.Location = new System.Drawing.Point(4, 22);
			this.tabCaixa.Name = "tabCaixa";
			this.tabCaixa.Padding = new System.Windows.Forms.Padding(3);
			this.tabCaixa.Size = new System.Drawing.Size(817, 512);
			this.tabCaixa.TabIndex = 5;
			this.tabCaixa.Text = "Caixa";
			this.tabCaixa.UseVisualStyleBackColor = true;
			// 
			// cbCaixaMoedaF9
			// 
			this.cbCaixaMoedaF9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCaixaMoedaF9.FormattingEnabled = true;
            this.cbCaixaMoedaF9.ItemsFromFile = false;
			this.cbCaixaMoedaF9.Location = new System.Drawing.Point(83, 135);
			this.cbCaixaMoedaF9.Name = "cbCaixaMoedaF9";
			this.cbCaixaMoedaF9.Size = new System.Drawing.Size(153, 21);
			this.cbCaixaMoedaF9.TabIndex = 82;
			// 
			// label78
			// 
			this.label78.AutoSize = true;
			this.label78.Location = new System.Drawing.Point(19, 138);
			this.label78.Name = "label78";
			this.label78.Size = new System.Drawing.Size(58, 13);
			this.label78.TabIndex = 83;
			this.label78.Text = "Moeda F9:";
			// 
			// txtCaixaNumero
			// 
			this.txtCaixaNumero.AllowSpace = false;
			this.txtCaixaNumero.Location = new System.Drawing.Point(116, 55);
			this.txtCaixaNumero.Name = "txtCaixaNumero";
			this.txtCaixaNumero.OnlyNumber = true;
			this.txtCaixaNumero.Size = new System.Drawing.Size(26, 20);
			this.txtCaixaNumero.TabIndex = 2;
			this.toolTip1.SetToolTip(this.txtCaixaNumero, "Número do caixa. Este número deve ser único para cada PC.");
			// 
			// txtCaixaComanda
			// 
			this.txtCaixaComanda.AllowSpace = false;
			this.txtCaixaComanda.Location = new System.Drawing.Point(123, 92);
			this.txtCaixaComanda.Name = "txtCaixaComanda";
			this.txtCaixaComanda.OnlyNumber = true;
			this.txtCaixaComanda.Size = new System.Drawing.Size(62, 20);
			this.txtCaixaComanda.TabIndex = 3;
			this.toolTip1.SetToolTip(this.txtCaixaComanda, "Comanda do caixa. Este número deve ser único para cada PC.");
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabCupom);
			this.tabControl2.Controls.Add(this.tabSAT);
			this.tabControl2.Controls.Add(this.tabPageNFCe);
			this.tabControl2.Controls.Add(this.tabCaixaBtn);
			this.tabControl2.Controls.Add(this.tabECF);
			this.tabControl2.Location = new System.Drawing.Point(268, 22);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(546, 481);
			this.tabControl2.TabIndex = 9;
			this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
			// 
			// tabCupom
			// 
			this.tabCupom.Controls.Add(this.groupBox1);
			this.tabCupom.Controls.Add(this.label114);
			this.tabCupom.Controls.Add(this.txtCaixaEmail);
			this.tabCupom.Location = new System.Drawing.Point(4, 22);
			this.tabCupom.Name = "tabCupom";
			this.tabCupom.Padding = new System.Windows.Forms.Padding(3);
			this.tabCupom.Size = new System.Drawing.Size(538, 455);
			this.tabCupom.TabIndex = 0;
			this.tabCupom.Text = "Fechamento";
			this.tabCupom.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ckbCaixaAsCegas);
			this.groupBox1.Controls.Add(this.cbCaixaRelatorio);
			this.groupBox1.Controls.Add(this.ckbCaixaRelatInfoAdd);
			this.groupBox1.Controls.Add(this.cbRelatProd);
			this.groupBox1.Location = new System.Drawing.Point(21, 21);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 204);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Relatório de fechamento do caixa";
			// 
			// ckbCaixaAsCegas
			// 
			this.ckbCaixaAsCegas.AutoSize = true;
			this.ckbCaixaAsCegas.Location = new System.Drawing.Point(27, 37);
			this.ckbCaixaAsCegas.Name = "ckbCaixaAsCegas";
			this.ckbCaixaAsCegas.Size = new System.Drawing.Size(131, 17);
			this.ckbCaixaAsCegas.TabIndex = 8;
			this.ckbCaixaAsCegas.Text = "Fechamento as cegas";
			this.ckbCaixaAsCegas.UseVisualStyleBackColor = true;
			// 
			// cbCaixaRelatorio
			// 
			this.cbCaixaRelatorio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCaixaRelatorio.FormattingEnabled = true;
			this.cbCaixaRelatorio.Items.AddRange(new object[] {
            "Completo",
            "Resumido"});
			this.cbCaixaRelatorio.Location = new System.Drawing.Point(27, 75);
			this.cbCaixaRelatorio.Name = "cbCaixaRelatorio";
			this.cbCaixaRelatorio.Size = new System.Drawing.Size(116, 21);
			this.cbCaixaRelatorio.TabIndex = 9;
			// 
			// ckbCaixaRelatInfoAdd
			// 
			this.ckbCaixaRelatInfoAdd.AutoSize = true;
			this.ckbCaixaRelatInfoAdd.Location = new System.Drawing.Point(27, 160);
			this.ckbCaixaRelatInfoAdd.Name = "ckbCaixaRelatInfoAdd";
			this.ckbCaixaRelatInfoAdd.Size = new System.Drawing.Size(134, 17);
			this.ckbCaixaRelatInfoAdd.TabIndex = 11;
			this.ckbCaixaRelatInfoAdd.Text = "Informações adicionais";
			this.ckbCaixaRelatInfoAdd.UseVisualStyleBackColor = true;
			// 
			// cbRelatProd
			// 
			this.cbRelatProd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRelatProd.FormattingEnabled = true;
			this.cbRelatProd.Items.AddRange(new object[] {
            "NaoImprimir",
            "Produtos",
            "VendasXFuncionarios"});
			this.cbRelatProd.Location = new System.Drawing.Point(27, 117);
			this.cbRelatProd.Name = "cbRelatProd";
			this.cbRelatProd.Size = new System.Drawing.Size(116, 21);
			this.cbRelatProd.TabIndex = 10;
			// 
			// label114
			// 
			this.label114.AutoSize = true;
			this.label114.Location = new System.Drawing.Point(18, 239);
			this.label114.Name = "label114";
			this.label114.Size = new System.Drawing.Size(357, 13);
			this.label114.TabIndex = 102;
			this.label114.Text = "Ao fechar o caixa enviar email para: (emails separados por ponto e virgula)";
			// 
			// txtCaixaEmail
			// 
			this.txtCaixaEmail.Location = new System.Drawing.Point(21, 255);
			this.txtCaixaEmail.MaxLength = 500;
			this.txtCaixaEmail.Multiline = true;
			this.txtCaixaEmail.Name = "txtCaixaEmail";
			this.txtCaixaEmail.Size = new System.Drawing.Size(354, 85);
			this.txtCaixaEmail.TabIndex = 2;
			// 
			// tabSAT
			// 
			this.tabSAT.Controls.Add(this.ckbSATWeltalor);
			this.tabSAT.Controls.Add(this.lblSATInfo);
			this.tabSAT.Controls.Add(this.txtSATInfo);
			this.tabSAT.Controls.Add(this.lblSATAss);
			this.tabSAT.Controls.Add(this.txtSATAssinaturaMaquina);
			this.tabSAT.Controls.Add(this.btnSATTestar);
			this.tabSAT.Controls.Add(this.cbSATVersao);
			this.tabSAT.Controls.Add(this.lblSATVersao);
			this.tabSAT.Controls.Add(this.lblSATDiretorioMsg);
			this.tabSAT.Controls.Add(this.txtSATDiretorioMsg);
			this.tabSAT.Controls.Add(this.ckbSATFila);
			this.tabSAT.Controls.Add(this.lblSATCodigoAtivacao);
			this.tabSAT.Controls.Add(this.txtSATCodigoAtivacao);
			this.tabSAT.Controls.Add(this.ckbSAT);
			this.tabSAT.Location = new System.Drawing.Point(4, 22);
			this.tabSAT.Name = "tabSAT";
			this.tabSAT.Padding = new System.Windows.Forms.Padding(3);
			this.tabSAT.Size = new System.Drawing.Size(538, 455);
			this.tabSAT.TabIndex = 3;
			this.tabSAT.Text = "S@T";
			this.tabSAT.UseVisualStyleBackColor = true;
			// 
			// ckbSATWeltalor
			// 
			this.ckbSATWeltalor.AutoSize = true;
			this.ckbSATWeltalor.Location = new System.Drawing.Point(378, 15);
			this.ckbSATWeltalor.Name = "ckbSATWeltalor";
			this.ckbSATWeltalor.Size = new System.Drawing.Size(154, 30);
			this.ckbSATWeltalor.TabIndex = 47;
			this.ckbSATWeltalor.Text = "S@T Vinculado ao Weltalor\r\nCNPJ 12.345.678/0001-90";
			this.ckbSATWeltalor.UseVisualStyleBackColor = true;
			this.ckbSATWeltalor.Visible = false;
			// 
			// lblSATInfo
			// 
			this.lblSATInfo.AutoSize = true;
			this.lblSATInfo.Location = new System.Drawing.Point(19, 350);
			this.lblSATInfo.Name = "lblSATInfo";
			this.lblSATInfo.Size = new System.Drawing.Size(220, 13);
			this.lblSATInfo.TabIndex = 46;
			this.lblSATInfo.Text = "Informação Adicional para imprimir no cupom:";
			this.lblSATInfo.Visible = false;
			// 
			// txtSATInfo
			// 
			this.txtSATInfo.Location = new System.Drawing.Point(22, 366);
			this.txtSATInfo.Multiline = true;
			this.txtSATInfo.Name = "txtSATInfo";
			this.txtSATInfo.Size = new System.Drawing.Size(510, 83);
			this.txtSATInfo.TabIndex = 45;
			this.txtSATInfo.Visible = false;
			// 
			// lblSATAss
			// 
			this.lblSATAss.AutoSize = true;
			this.lblSATAss.Location = new System.Drawing.Point(19, 215);
			this.lblSATAss.Name = "lblSATAss";
			this.lblSATAss.Size = new System.Drawing.Size(59, 13);
			this.lblSATAss.TabIndex = 44;
			this.lblSATAss.Text = "Assinatura:";
			this.lblSATAss.Visible = false;
			// 
			// txtSATAssinaturaMaquina
			// 
			this.txtSATAssinaturaMaquina.Location = new System.Drawing.Point(22, 231);
			this.txtSATAssinaturaMaquina.Multiline = true;
			this.txtSATAssinaturaMaquina.Name = "txtSATAssinaturaMaquina";
			this.txtSATAssinaturaMaquina.Size = new System.Drawing.Size(510, 97);
			this.txtSATAssinaturaMaquina.TabIndex = 43;
			this.txtSATAssinaturaMaquina.Visible = false;
			// 
			// btnSATTestar
			// 
			this.btnSATTestar.Location = new System.Drawing.Point(338, 163);
			this.btnSATTestar.Name = "btnSATTestar";
			this.btnSATTestar.Size = new System.Drawing.Size(194, 35);
			this.btnSATTestar.TabIndex = 42;
			this.btnSATTestar.Text = "Testar configuração";
			this.btnSATTestar.UseVisualStyleBackColor = true;
			this.btnSATTestar.Click += new System.EventHandler(this.btnSATTestar_Click);
			// 
			// cbSATVersao
			// 
			this.cbSATVersao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSATVersao.FormattingEnabled = true;
			this.cbSATVersao.Items.AddRange(new object[] {
            "0.08",
            "0.07"});
            this.cbSATVersao.ItemsFromFile = false;
			this.cbSATVersao.Location = new System.Drawing.Point(114, 170);
			this.cbSATVersao.Name = "cbSATVersao";
			this.cbSATVersao.Size = new System.Drawing.Size(121, 21);
			this.cbSATVersao.TabIndex = 41;
			// 
			// lblSATVersao
			// 
			this.lblSATVersao.AutoSize = true;
			this.lblSATVersao.Location = new System.Drawing.Point(19, 174);
			this.lblSATVersao.Name = "lblSATVersao";
			this.lblSATVersao.Size = new System.Drawing.Size(89, 13);
			this.lblSATVersao.TabIndex = 40;
			this.lblSATVersao.Text = "Versão do layout:";
			// 
			// lblSATDiretorioMsg
			// 
			this.lblSATDiretorioMsg.AutoSize = true;
			this.lblSATDiretorioMsg.Location = new System.Drawing.Point(19, 118);
			this.lblSATDiretorioMsg.Name = "lblSATDiretorioMsg";
			this.lblSATDiretorioMsg.Size = new System.Drawing.Size(107, 13);
			this.lblSATDiretorioMsg.TabIndex = 39;
			this.lblSATDiretorioMsg.Text = "Diretório Mensagens:";
			this.lblSATDiretorioMsg.Visible = false;
			// 
			// txtSATDiretorioMsg
			// 
			this.txtSATDiretorioMsg.Location = new System.Drawing.Point(132, 115);
			this.txtSATDiretorioMsg.Name = "txtSATDiretorioMsg";
			this.txtSATDiretorioMsg.Size = new System.Drawing.Size(335, 20);
			this.txtSATDiretorioMsg.TabIndex = 38;
			this.txtSATDiretorioMsg.Visible = false;
			// 
			// ckbSATFila
			// 
			this.ckbSATFila.AutoSize = true;
			this.ckbSATFila.Location = new System.Drawing.Point(202, 22);
			this.ckbSATFila.Name = "ckbSATFila";
			this.ckbSATFila.Size = new System.Drawing.Size(70, 17);
			this.ckbSATFila.TabIndex = 37;
			this.ckbSATFila.Text = "S@T Fila";
			this.ckbSATFila.UseVisualStyleBackColor = true;
			this.ckbSATFila.CheckedChanged += new System.EventHandler(this.ckbSATFila_CheckedChanged);
			// 
			// lblSATCodigoAtivacao
			// 
			this.lblSATCodigoAtivacao.AutoSize = true;
			this.lblSATCodigoAtivacao.Location = new System.Drawing.Point(19, 69);
			this.lblSATCodigoAtivacao.Name = "lblSATCodigoAtivacao";
			this.lblSATCodigoAtivacao.Size = new System.Drawing.Size(102, 13);
			this.lblSATCodigoAtivacao.TabIndex = 36;
			this.lblSATCodigoAtivacao.Text = "Código de ativação:";
			this.lblSATCodigoAtivacao.Visible = false;
			// 
			// txtSATCodigoAtivacao
			// 
			this.txtSATCodigoAtivacao.Location = new System.Drawing.Point(127, 66);
			this.txtSATCodigoAtivacao.Name = "txtSATCodigoAtivacao";
			this.txtSATCodigoAtivacao.PasswordChar = '*';
			this.txtSATCodigoAtivacao.Size = new System.Drawing.Size(145, 20);
			this.txtSATCodigoAtivacao.TabIndex = 3;
			this.txtSATCodigoAtivacao.Visible = false;
			// 
			// ckbSAT
			// 
			this.ckbSAT.AutoSize = true;
			this.ckbSAT.Location = new System.Drawing.Point(22, 22);
			this.ckbSAT.Name = "ckbSAT";
			this.ckbSAT.Size = new System.Drawing.Size(110, 17);
			this.ckbSAT.TabIndex = 1;
			this.ckbSAT.Text = "Possui S@T USB";
			this.ckbSAT.UseVisualStyleBackColor = true;
			this.ckbSAT.CheckedChanged += new System.EventHandler(this.ckbSAT_CheckedChanged);
			// 
			// tabPageNFCe
			// 
			this.tabPageNFCe.Controls.Add(this.btnNFCeCert);
			this.tabPageNFCe.Controls.Add(this.ckbNFCeDanfeCompleto);
			this.tabPageNFCe.Controls.Add(this.label129);
			this.tabPageNFCe.Controls.Add(this.txtNFCeUltima);
			this.tabPageNFCe.Controls.Add(this.label128);
			this.tabPageNFCe.Controls.Add(this.txtNFCeSenha);
			this.tabPageNFCe.Controls.Add(this.label126);
			this.tabPageNFCe.Controls.Add(this.txtNFCeCSC);
			this.tabPageNFCe.Controls.Add(this.label127);
			this.tabPageNFCe.Controls.Add(this.txtNFCeCSCID);
			this.tabPageNFCe.Controls.Add(this.label125);
			this.tabPageNFCe.Controls.Add(this.cbNFCeCert);
			this.tabPageNFCe.Controls.Add(this.ckbNFCe);
			this.tabPageNFCe.Location = new System.Drawing.Point(4, 22);
			this.tabPageNFCe.Name = "tabPageNFCe";
			this.tabPageNFCe.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageNFCe.Size = new System.Drawing.Size(538, 455);
			this.tabPageNFCe.TabIndex = 4;
			this.tabPageNFCe.Text = "NFCe";
			this.tabPageNFCe.UseVisualStyleBackColor = true;
			// 
			// btnNFCeCert
			// 
			this.btnNFCeCert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnNFCeCert.Location = new System.Drawing.Point(473, 68);
			this.btnNFCeCert.Name = "btnNFCeCert";
			this.btnNFCeCert.Size = new System.Drawing.Size(27, 22);
			this.btnNFCeCert.TabIndex = 3;
			this.btnNFCeCert.Text = "...";
			this.btnNFCeCert.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnNFCeCert.UseVisualStyleBackColor = true;
			this.btnNFCeCert.Click += new System.EventHandler(this.btnNFCeCert_Click);
			// 
			// ckbNFCeDanfeCompleto
			// 
			this.ckbNFCeDanfeCompleto.AutoSize = true;
			this.ckbNFCeDanfeCompleto.Location = new System.Drawing.Point(134, 22);
			this.ckbNFCeDanfeCompleto.Name = "ckbNFCeDanfeCompleto";
			this.ckbNFCeDanfeCompleto.Size = new System.Drawing.Size(147, 17);
			this.ckbNFCeDanfeCompleto.TabIndex = 1;
			this.ckbNFCeDanfeCompleto.Text = "Imprime DANFE completo";
			this.ckbNFCeDanfeCompleto.UseVisualStyleBackColor = true;
			// 
			// label129
			// 
			this.label129.AutoSize = true;
			this.label129.Location = new System.Drawing.Point(19, 254);
			this.label129.Name = "label129";
			this.label129.Size = new System.Drawing.Size(158, 13);
			this.label129.TabIndex = 47;
			this.label129.Text = "Número da última NFCe emitida:";
			// 
			// txtNFCeUltima
			// 
			this.txtNFCeUltima.Location = new System.Drawing.Point(183, 251);
			this.txtNFCeUltima.Name = "txtNFCeUltima";
			this.txtNFCeUltima.Size = new System.Drawing.Size(68, 20);
			this.txtNFCeUltima.TabIndex = 7;
			// 
			// label128
			// 
			this.label128.AutoSize = true;
			this.label128.Location = new System.Drawing.Point(19, 116);
			this.label128.Name = "label128";
			this.label128.Size = new System.Drawing.Size(41, 13);
			this.label128.TabIndex = 45;
			this.label128.Text = "Senha:";
			// 
			// txtNFCeSenha
			// 
			this.txtNFCeSenha.Location = new System.Drawing.Point(66, 113);
			this.txtNFCeSenha.Name = "txtNFCeSenha";
			this.txtNFCeSenha.PasswordChar = '*';
			this.txtNFCeSenha.Size = new System.Drawing.Size(202, 20);
			this.txtNFCeSenha.TabIndex = 4;
			// 
			// label126
			// 
			this.label126.AutoSize = true;
			this.label126.Location = new System.Drawing.Point(19, 206);
			this.label126.Name = "label126";
			this.label126.Size = new System.Drawing.Size(31, 13);
			this.label126.TabIndex = 43;
			this.label126.Text = "CSC:";
			// 
			// txtNFCeCSC
			// 
			this.txtNFCeCSC.Location = new System.Drawing.Point(56, 203);
			this.txtNFCeCSC.Name = "txtNFCeCSC";
			this.txtNFCeCSC.Size = new System.Drawing.Size(411, 20);
			this.txtNFCeCSC.TabIndex = 6;
			// 
			// label127
			// 
			this.label127.AutoSize = true;
			this.label127.Location = new System.Drawing.Point(19, 161);
			this.label127.Name = "label127";
			this.label127.Size = new System.Drawing.Size(45, 13);
			this.label127.TabIndex = 41;
			this.label127.Text = "CSC ID:";
			// 
			// txtNFCeCSCID
			// 
			this.txtNFCeCSCID.Location = new System.Drawing.Point(70, 156);
			this.txtNFCeCSCID.Name = "txtNFCeCSCID";
			this.txtNFCeCSCID.Size = new System.Drawing.Size(202, 20);
			this.txtNFCeCSCID.TabIndex = 5;
			// 
			// label125
			// 
			this.label125.AutoSize = true;
			this.label125.Location = new System.Drawing.Point(19, 71);
			this.label125.Name = "label125";
			this.label125.Size = new System.Drawing.Size(90, 13);
			this.label125.TabIndex = 25;
			this.label125.Text = "Certificado digital:";
			// 
			// cbNFCeCert
			// 
			this.cbNFCeCert.DropDownWidth = 1024;
			this.cbNFCeCert.FormattingEnabled = true;
			this.cbNFCeCert.Location = new System.Drawing.Point(115, 68);
			this.cbNFCeCert.Name = "cbNFCeCert";
			this.cbNFCeCert.Size = new System.Drawing.Size(352, 21);
			this.cbNFCeCert.TabIndex = 2;
			// 
			// ckbNFCe
			// 
			this.ckbNFCe.AutoSize = true;
			this.ckbNFCe.Location = new System.Drawing.Point(22, 22);
			this.ckbNFCe.Name = "ckbNFCe";
			this.ckbNFCe.Size = new System.Drawing.Size(87, 17);
			this.ckbNFCe.TabIndex = 0;
			this.ckbNFCe.Text = "Possui NFCe";
			this.ckbNFCe.UseVisualStyleBackColor = true;
			// 
			// tabCaixaBtn
			// 
			this.tabCaixaBtn.Controls.Add(this.ckbCaixaNFImprime);
			this.tabCaixaBtn.Controls.Add(this.label113);
			this.tabCaixaBtn.Controls.Add(this.txtCaixaBtnPadrao);
			this.tabCaixaBtn.Controls.Add(this.ckbCaixaCCProducao);
			this.tabCaixaBtn.Controls.Add(this.ckbCaixaNFCC);
			this.tabCaixaBtn.Controls.Add(this.ckbCaixaNF);
			this.tabCaixaBtn.Controls.Add(this.ckbCaixaCupomControle);
			this.tabCaixaBtn.Controls.Add(this.ckbCaixaFechar);
			this.tabCaixaBtn.Location = new System.Drawing.Point(4, 22);
			this.tabCaixaBtn.Name = "tabCaixaBtn";
			this.tabCaixaBtn.Padding = new System.Windows.Forms.Padding(3);
			this.tabCaixaBtn.Size = new System.Drawing.Size(538, 455);
			this.tabCaixaBtn.TabIndex = 2;
			this.tabCaixaBtn.Text = "Botões Fechamento";
			this.tabCaixaBtn.UseVisualStyleBackColor = true;
			// 
			// ckbCaixaNFImprime
			// 
			this.ckbCaixaNFImprime.AutoSize = true;
			this.ckbCaixaNFImprime.Location = new System.Drawing.Point(195, 63);
			this.ckbCaixaNFImprime.Name = "ckbCaixaNFImprime";
			this.ckbCaixaNFImprime.Size = new System.Drawing.Size(175, 17);
			this.ckbCaixaNFImprime.TabIndex = 55;
			this.ckbCaixaNFImprime.Text = "Pergunta \"Imprime nota fiscal?\"";
			this.ckbCaixaNFImprime.UseVisualStyleBackColor = true;
			// 
			// label113
			// 
			this.label113.AutoSize = true;
			this.label113.Location = new System.Drawing.Point(192, 22);
			this.label113.Name = "label113";
			this.label113.Size = new System.Drawing.Size(72, 13);
			this.label113.TabIndex = 54;
			this.label113.Text = "Botão Padrão";
			// 
			// txtCaixaBtnPadrao
			// 
			this.txtCaixaBtnPadrao.Location = new System.Drawing.Point(270, 19);
			this.txtCaixaBtnPadrao.Mask = "99";
			this.txtCaixaBtnPadrao.Name = "txtCaixaBtnPadrao";
			this.txtCaixaBtnPadrao.Size = new System.Drawing.Size(28, 20);
			this.txtCaixaBtnPadrao.TabIndex = 2;
			// 
			// ckbCaixaCCProducao
			// 
			this.ckbCaixaCCProducao.AutoSize = true;
			this.ckbCaixaCCProducao.Location = new System.Drawing.Point(24, 189);
			this.ckbCaixaCCProducao.Name = "ckbCaixaCCProducao";
			this.ckbCaixaCCProducao.Size = new System.Drawing.Size(237, 30);
			this.ckbCaixaCCProducao.TabIndex = 4;
			this.ckbCaixaCCProducao.Text = "4 - CC + Produção\r\nDeixa a venda em aberto, usado no delivery.";
			this.ckbCaixaCCProducao.UseVisualStyleBackColor = true;
			// 
			// ckbCaixaNFCC
			// 
			this.ckbCaixaNFCC.AutoSize = true;
			this.ckbCaixaNFCC.Location = new System.Drawing.Point(24, 105);
			this.ckbCaixaNFCC.Name = "ckbCaixaNFCC";
			this.ckbCaixaNFCC.Size = new System.Drawing.Size(81, 17);
			this.ckbCaixaNFCC.TabIndex = 2;
			this.ckbCaixaNFCC.Text = "2 - NF + CC";
			this.ckbCaixaNFCC.UseVisualStyleBackColor = true;
			// 
			// ckbCaixaNF
			// 
			this.ckbCaixaNF.AutoSize = true;
			this.ckbCaixaNF.Location = new System.Drawing.Point(24, 63);
			this.ckbCaixaNF.Name = "ckbCaixaNF";
			this.ckbCaixaNF.Size = new System.Drawing.Size(94, 17);
			this.ckbCaixaNF.TabIndex = 1;
			this.ckbCaixaNF.Text = "1 - Nota Fiscal";
			this.ckbCaixaNF.UseVisualStyleBackColor = true;
			// 
			// ckbCaixaCupomControle
			// 
			this.ckbCaixaCupomControle.AutoSize = true;
			this.ckbCaixaCupomControle.Location = new System.Drawing.Point(24, 147);
			this.ckbCaixaCupomControle.Name = "ckbCaixaCupomControle";
			this.ckbCaixaCupomControle.Size = new System.Drawing.Size(116, 17);
			this.ckbCaixaCupomControle.TabIndex = 3;
			this.ckbCaixaCupomControle.Text = "3 - Cupom Controle";
			this.ckbCaixaCupomControle.UseVisualStyleBackColor = true;
			// 
			// ckbCaixaFechar
			// 
			this.ckbCaixaFechar.AutoSize = true;
			this.ckbCaixaFechar.Location = new System.Drawing.Point(24, 21);
			this.ckbCaixaFechar.Name = "ckbCaixaFechar";
			this.ckbCaixaFechar.Size = new System.Drawing.Size(74, 17);
			this.ckbCaixaFechar.TabIndex = 0;
			this.ckbCaixaFechar.Text = "0 - Fechar";
			this.ckbCaixaFechar.UseVisualStyleBackColor = true;
			// 
			// tabECF
			// 
			this.tabECF.Controls.Add(this.label7);
			this.tabECF.Controls.Add(this.txtPOSID);
			this.tabECF.Location = new System.Drawing.Point(4, 22);
			this.tabECF.Name = "tabECF";
			this.tabECF.Padding = new System.Windows.Forms.Padding(3);
			this.tabECF.Size = new System.Drawing.Size(538, 455);
			this.tabECF.TabIndex = 1;
			this.tabECF.Text = "POS Integrado";
			this.tabECF.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(21, 36);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(43, 13);
			this.label7.TabIndex = 47;
			this.label7.Text = "POS id:";
			// 
			// txtPOSID
			// 
			this.txtPOSID.Location = new System.Drawing.Point(73, 33);
			this.txtPOSID.Name = "txtPOSID";
			this.txtPOSID.Size = new System.Drawing.Size(437, 20);
			this.txtPOSID.TabIndex = 46;
			// 
			// ckbCaixa
			// 
			this.ckbCaixa.AutoSize = true;
			this.ckbCaixa.Location = new System.Drawing.Point(22, 22);
			this.ckbCaixa.Name = "ckbCaixa";
			this.ckbCaixa.Size = new System.Drawing.Size(90, 17);
			this.ckbCaixa.TabIndex = 1;
			this.ckbCaixa.Text = "Habilita Caixa";
			this.ckbCaixa.UseVisualStyleBackColor = true;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(19, 95);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(98, 13);
			this.label22.TabIndex = 14;
			this.label22.Text = "Comanda do caixa:";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(19, 58);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(90, 13);
			this.label21.TabIndex = 12;
			this.label21.Text = "Numero do caixa:";
			// 
			// tabImpressao
			// 
			this.tabImpressao.Controls.Add(this.groupBox5);
			this.tabImpressao.Controls.Add(this.groupBox4);
			this.tabImpressao.Location = new System.Drawing.Point(4, 22);
			this.tabImpressao.Name = "tabImpressao";
			this.tabImpressao.Padding = new System.Windows.Forms.Padding(3);
			this.tabImpressao.Size = new System.Drawing.Size(817, 512);
			this.tabImpressao.TabIndex = 12;
			this.tabImpressao.Text = "Impressão";
			this.tabImpressao.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.ckbImprimeTotalExpandido);
			this.groupBox5.Controls.Add(this.ckbImpressoraCupom);
			this.groupBox5.Controls.Add(this.ckbCodigoAtendimento);
			this.groupBox5.Controls.Add(this.btnCabecalhoPadrao);
			this.groupBox5.Controls.Add(this.ckbImprimeCodProd);
			this.groupBox5.Controls.Add(this.txtCupomCabecalho);
			this.groupBox5.Controls.Add(this.label27);
			this.groupBox5.Controls.Add(this.label29);
			this.groupBox5.Controls.Add(this.ckbPdvImprimeVendedor);
			this.groupBox5.Controls.Add(this.ckbPdvImprimeProdZero);
			this.groupBox5.Controls.Add(this.ckbPDVPDF);
			this.groupBox5.Controls.Add(this.txtPDVNViasCC);
			this.groupBox5.Controls.Add(this.ckbPdvImprimeAddZero);
			this.groupBox5.Controls.Add(this.label117);
			this.groupBox5.Controls.Add(this.ckbImprimeValorUnitario);
			this.groupBox5.Controls.Add(this.txtComentarioCupom);
			this.groupBox5.Controls.Add(this.ckbNaoImprimeSaldoCli);
			this.groupBox5.Controls.Add(this.cbImpressorasCaixa);
			this.groupBox5.Location = new System.Drawing.Point(22, 22);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(422, 481);
			this.groupBox5.TabIndex = 108;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Cupom controle / Conferência";
			// 
			// ckbImprimeTotalExpandido
			// 
			this.ckbImprimeTotalExpandido.AutoSize = true;
			this.ckbImprimeTotalExpandido.Location = new System.Drawing.Point(20, 210);
			this.ckbImprimeTotalExpandido.Name = "ckbImprimeTotalExpandido";
			this.ckbImprimeTotalExpandido.Size = new System.Drawing.Size(199, 17);
			this.ckbImprimeTotalExpandido.TabIndex = 106;
			this.ckbImprimeTotalExpandido.Text = "Imprime apenas o TOTAL expandido";
			this.ckbImprimeTotalExpandido.UseVisualStyleBackColor = true;
			// 
			// ckbImpressoraCupom
			// 
			this.ckbImpressoraCupom.AutoSize = true;
			this.ckbImpressoraCupom.Location = new System.Drawing.Point(20, 30);
			this.ckbImpressoraCupom.Name = "ckbImpressoraCupom";
			this.ckbImpressoraCupom.Size = new System.Drawing.Size(110, 17);
			this.ckbImpressoraCupom.TabIndex = 1;
			this.ckbImpressoraCupom.Text = "Possui impressora";
			this.ckbImpressoraCupom.UseVisualStyleBackColor = true;
			// 
			// ckbCodigoAtendimento
			// 
			this.ckbCodigoAtendimento.AutoSize = true;
			this.ckbCodigoAtendimento.Location = new System.Drawing.Point(20, 174);
			this.ckbCodigoAtendimento.Name = "ckbCodigoAtendimento";
			this.ckbCodigoAtendimento.Size = new System.Drawing.Size(200, 17);
			this.ckbCodigoAtendimento.TabIndex = 10;
			this.ckbCodigoAtendimento.Text = "Imprime código de retirada do pedido";
			this.ckbCodigoAtendimento.UseVisualStyleBackColor = true;
			// 
			// btnCabecalhoPadrao
			// 
			this.btnCabecalhoPadrao.Location = new System.Drawing.Point(338, 251);
		}
		#endregion
	}
}
