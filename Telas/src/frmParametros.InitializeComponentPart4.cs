using System;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;

namespace Telas
{
    public partial class frmParametros : FormCustom
    {
        private void InitializeComponentPart4()
        {
            tabImpressoras.Size = new System.Drawing.Size(1000, 626);
            tabImpressoras.TabIndex = 5;
            tabImpressoras.Text = "Impressoras";
            tabImpressoras.UseVisualStyleBackColor = true;
            splitImpressora.Dock = System.Windows.Forms.DockStyle.Fill;
            splitImpressora.FixedPanel = FixedPanel.Panel1;
            splitImpressora.Location = new System.Drawing.Point(3, 3);
            splitImpressora.Name = "splitImpressora";
            splitImpressora.Panel1.Controls.Add(lstImp);
            splitImpressora.Panel2.Controls.Add(btnImprimirTestePOS);
            splitImpressora.Panel2.Controls.Add(txtImpNumero);
            splitImpressora.Panel2.Controls.Add(label1);
            splitImpressora.Panel2.Controls.Add(label13);
            splitImpressora.Panel2.Controls.Add(label12);
            splitImpressora.Panel2.Controls.Add(txtImpNumColCondensado);
            splitImpressora.Panel2.Controls.Add(txtImpEndereco);
            splitImpressora.Panel2.Controls.Add(txtImpNumCol);
            splitImpressora.Panel2.Controls.Add(txtImpNome);
            splitImpressora.Panel2.Controls.Add(txtImpLinhasPula);
            splitImpressora.Panel2.Controls.Add(label15);
            splitImpressora.Panel2.Controls.Add(txtImpVelocidade);
            splitImpressora.Panel2.Controls.Add(label10);
            splitImpressora.Panel2.Controls.Add(txtImpReplicaImpressao);
            splitImpressora.Panel2.Controls.Add(cbImpModelo);
            splitImpressora.Panel2.Controls.Add(ckbImpRaw);
            splitImpressora.Panel2.Controls.Add(label31);
            splitImpressora.Panel2.Controls.Add(btnImprimirNFCe);
            splitImpressora.Panel2.Controls.Add(btnFonteImpressora);
            splitImpressora.Panel2.Controls.Add(btnImprimirUltimaVenda);
            splitImpressora.Panel2.Controls.Add(label62);
            splitImpressora.Panel2.Controls.Add(ckbImpBeep);
            splitImpressora.Panel2.Controls.Add(lblImpEndereco);
            splitImpressora.Panel2.Controls.Add(btnImpAbrirGaveta);
            splitImpressora.Panel2.Controls.Add(lblImpVelocidade);
            splitImpressora.Panel2.Controls.Add(btnSATVenda);
            splitImpressora.Panel2.Controls.Add(label32);
            splitImpressora.Panel2.Controls.Add(btnImprimirTesteStatus);
            splitImpressora.Panel2.Controls.Add(ckbImpCortaPapel);
            splitImpressora.Panel2.Controls.Add(btnImpStatus);
            splitImpressora.Panel2.Controls.Add(ckbImpAbreGaveta);
            splitImpressora.Panel2.Controls.Add(label16);
            splitImpressora.Panel2.Controls.Add(label24);
            splitImpressora.Panel2.Controls.Add(label74);
            splitImpressora.Panel2.Controls.Add(label36);
            splitImpressora.Panel2.Controls.Add(btnImprimirSAT);
            splitImpressora.Panel2.Controls.Add(label88);
            splitImpressora.Panel2.Controls.Add(btnImpPaginaTeste);
            splitImpressora.Panel2.Enabled = false;
            splitImpressora.Size = new System.Drawing.Size(994, 620);
            splitImpressora.SplitterDistance = 165;
            splitImpressora.TabIndex = 127;
            // 
            // lstImp
            // 
            this.lstImp.AllColumns.Add(this.olvImp);
            this.lstImp.AlternateRowBackColor = System.Drawing.Color.Gainsboro;
            this.lstImp.CellEditUseWholeCell = false;
            this.lstImp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                this.olvImp});
            this.lstImp.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstImp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstImp.FullRowSelect = true;
            this.lstImp.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstImp.HideSelection = false;
            this.lstImp.Location = new System.Drawing.Point(0, 0);
            this.lstImp.Name = "lstImp";
            this.lstImp.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.lstImp.Size = new System.Drawing.Size(165, 620);
            this.lstImp.TabIndex = 126;
            this.lstImp.UnfocusedSelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.lstImp.UnfocusedSelectedForeColor = System.Drawing.Color.Black;
            this.lstImp.UseCellFormatEvents = true;
            this.lstImp.UseCompatibleStateImageBehavior = false;
            this.lstImp.View = System.Windows.Forms.View.Details;
            this.lstImp.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.lstImp_FormatCell);
            this.lstImp.SelectionChanged += new System.EventHandler(this.lstImp_SelectionChanged);
            // 
            // olvImp
            // 
            this.olvImp.AspectName = "";
            this.olvImp.CellPadding = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(10, 0, 0, 0));
            this.olvImp.Text = "PC";
            this.olvImp.Width = 155;
            // 
            // btnImprimirTestePOS
            // 
            this.btnImprimirTestePOS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimirTestePOS.Location = new System.Drawing.Point(344, 535);
            this.btnImprimirTestePOS.Name = "btnImprimirTestePOS";
            this.btnImprimirTestePOS.Size = new System.Drawing.Size(95, 37);
            this.btnImprimirTestePOS.TabIndex = 113;
            this.btnImprimirTestePOS.Text = "Imprimir Página de Teste POS";
            this.btnImprimirTestePOS.UseVisualStyleBackColor = true;
            this.btnImprimirTestePOS.Click += new System.EventHandler(this.btnImprimirTestePOS_Click);
            // 
            // txtImpNumero
            // 
            this.txtImpNumero.AllowSpace = false;
            this.txtImpNumero.Location = new System.Drawing.Point(99, 25);
            this.txtImpNumero.Name = "txtImpNumero";
            this.txtImpNumero.OnlyNumber = true;
            this.txtImpNumero.Size = new System.Drawing.Size(100, 20);
            this.txtImpNumero.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(49, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 112;
            this.label1.Text = "Número";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 69);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(78, 13);
            this.label13.TabIndex = 39;
            this.label13.Text = "Nome Sistema:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(37, 148);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 13);
            this.label12.TabIndex = 35;
            this.label12.Text = "Endereço:";
            // 
            // txtImpNumColCondensado
            // 
            this.txtImpNumColCondensado.AllowSpace = false;
            this.txtImpNumColCondensado.Location = new System.Drawing.Point(261, 270);
            this.txtImpNumColCondensado.Name = "txtImpNumColCondensado";
            this.txtImpNumColCondensado.OnlyNumber = true;
            this.txtImpNumColCondensado.Size = new System.Drawing.Size(30, 20);
            this.txtImpNumColCondensado.TabIndex = 11;
            // 
            // txtImpEndereco
            // 
            this.txtImpEndereco.Location = new System.Drawing.Point(99, 145);
            this.txtImpEndereco.Name = "txtImpEndereco";
            this.txtImpEndereco.Size = new System.Drawing.Size(187, 20);
            this.txtImpEndereco.TabIndex = 5;
            // 
            // txtImpNumCol
            // 
            this.txtImpNumCol.AllowSpace = false;
            this.txtImpNumCol.Location = new System.Drawing.Point(80, 270);
            this.txtImpNumCol.Name = "txtImpNumCol";
            this.txtImpNumCol.OnlyNumber = true;
            this.txtImpNumCol.Size = new System.Drawing.Size(37, 20);
            this.txtImpNumCol.TabIndex = 10;
            // 
            // txtImpNome
            // 
            this.txtImpNome.Location = new System.Drawing.Point(99, 66);
            this.txtImpNome.Name = "txtImpNome";
            this.txtImpNome.Size = new System.Drawing.Size(187, 20);
            this.txtImpNome.TabIndex = 2;
            // 
            // txtImpLinhasPula
            // 
            this.txtImpLinhasPula.AllowSpace = false;
            this.txtImpLinhasPula.Location = new System.Drawing.Point(123, 314);
            this.txtImpLinhasPula.Name = "txtImpLinhasPula";
            this.txtImpLinhasPula.OnlyNumber = true;
            this.txtImpLinhasPula.Size = new System.Drawing.Size(47, 20);
            this.txtImpLinhasPula.TabIndex = 12;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(11, 317);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(106, 13);
            this.label15.TabIndex = 41;
            this.label15.Text = "Nº Linhas para pular:";
            // 
            // txtImpVelocidade
            // 
            this.txtImpVelocidade.AllowSpace = false;
            this.txtImpVelocidade.Location = new System.Drawing.Point(99, 188);
            this.txtImpVelocidade.Name = "txtImpVelocidade";
            this.txtImpVelocidade.OnlyNumber = false;
            this.txtImpVelocidade.Size = new System.Drawing.Size(187, 20);
            this.txtImpVelocidade.TabIndex = 6;
            this.txtImpVelocidade.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 273);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 13);
            this.label10.TabIndex = 44;
            this.label10.Text = "Nº Colunas:";
            // 
            // txtImpReplicaImpressao
            // 
            this.txtImpReplicaImpressao.AllowSpace = false;
            this.txtImpReplicaImpressao.Location = new System.Drawing.Point(176, 408);
            this.txtImpReplicaImpressao.Name = "txtImpReplicaImpressao";
            this.txtImpReplicaImpressao.OnlyNumber = false;
            this.txtImpReplicaImpressao.Size = new System.Drawing.Size(115, 20);
            this.txtImpReplicaImpressao.TabIndex = 14;
            // 
            // cbImpModelo
            // 
            this.cbImpModelo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbImpModelo.FormattingEnabled = true;
            this.cbImpModelo.Items.AddRange(new object[] {
                "Windows_Add_GenericText",
                "Windows_Add_Drive",
                "MP20_CI",
                "MP20_MI",
                "MP20_H",
                "MP2000_CI",
                "MP2000_TH",
                "MP2100_TH",
                "MP2500_TH",
                "MP4000_TH",
                "MP4200_TH",
                "Epson",
                "Daruma",
                "Diebold",
                "Sweda",
                "Elgin",
                "MP100S_TH",
                "ATM202",
                "Virtual",
                "Imagem",
                "Control iD",
                "Tanca",
                "CIS",
                "Custom"});
            this.cbImpModelo.Location = new System.Drawing.Point(99, 106);
            this.cbImpModelo.Name = "cbImpModelo";
            this.cbImpModelo.Size = new System.Drawing.Size(187, 21);
            this.cbImpModelo.TabIndex = 3;
            this.cbImpModelo.SelectedIndexChanged += new System.EventHandler(this.cbImpModelo_SelectedIndexChanged);
            // 
            // ckbImpRaw
            // 
            this.ckbImpRaw.AutoSize = true;
            this.ckbImpRaw.Location = new System.Drawing.Point(315, 108);
            this.ckbImpRaw.Name = "ckbImpRaw";
            this.ckbImpRaw.Size = new System.Drawing.Size(52, 17);
            this.ckbImpRaw.TabIndex = 4;
            this.ckbImpRaw.Text = "RAW";
            this.ckbImpRaw.UseVisualStyleBackColor = true;
            this.ckbImpRaw.CheckedChanged += new System.EventHandler(this.ckbImpRaw_CheckedChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(48, 109);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(45, 13);
            this.label31.TabIndex = 46;
            this.label31.Text = "Modelo:";
            // 
            // btnImprimirNFCe
            // 
            this.btnImprimirNFCe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimirNFCe.Location = new System.Drawing.Point(107, 578);
            this.btnImprimirNFCe.Name = "btnImprimirNFCe";
            this.btnImprimirNFCe.Size = new System.Drawing.Size(89, 37);
            this.btnImprimirNFCe.TabIndex = 35;
            this.btnImprimirNFCe.Text = "Imprimir NFCe";
            this.btnImprimirNFCe.UseVisualStyleBackColor = true;
            this.btnImprimirNFCe.Click += new System.EventHandler(this.btnImprimirNFCe_Click);
            // 
            // btnFonteImpressora
            // 
            this.btnFonteImpressora.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFonteImpressora.Location = new System.Drawing.Point(14, 354);
            this.btnFonteImpressora.Name = "btnFonteImpressora";
            this.btnFonteImpressora.Size = new System.Drawing.Size(277, 39);
            this.btnFonteImpressora.TabIndex = 13;
            this.btnFonteImpressora.Text = "Fonte que vai ser IMPRESSA";
            this.btnFonteImpressora.UseVisualStyleBackColor = true;
            this.btnFonteImpressora.Click += new System.EventHandler(this.btnFonteImpressora_Click);
            // 
            // btnImprimirUltimaVenda
            // 
            this.btnImprimirUltimaVenda.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimirUltimaVenda.Location = new System.Drawing.Point(202, 578);
            this.btnImprimirUltimaVenda.Name = "btnImprimirUltimaVenda";
            this.btnImprimirUltimaVenda.Size = new System.Drawing.Size(89, 37);
            this.btnImprimirUltimaVenda.TabIndex = 36;
            this.btnImprimirUltimaVenda.Text = "Imprimir Ultima Venda";
            this.btnImprimirUltimaVenda.UseVisualStyleBackColor = true;
            this.btnImprimirUltimaVenda.Click += new System.EventHandler(this.btnImprimirUltimaVenda_Click);
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(9, 411);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(161, 26);
            this.label62.TabIndex = 51;
            this.label62.Text = "Nº das impressoras para replicar:\r\n(separado por ponto e virgula)";
            // 
            // ckbImpBeep
            // 
            this.ckbImpBeep.AutoSize = true;
            this.ckbImpBeep.Location = new System.Drawing.Point(235, 235);
            this.ckbImpBeep.Name = "ckbImpBeep";
            this.ckbImpBeep.Size = new System.Drawing.Size(51, 17);
            this.ckbImpBeep.TabIndex = 9;
            this.ckbImpBeep.Text = "Beep";
            this.ckbImpBeep.UseVisualStyleBackColor = true;
            // 
            // lblImpEndereco
            // 
            this.lblImpEndereco.AutoSize = true;
            this.lblImpEndereco.Location = new System.Drawing.Point(312, 148);
            this.lblImpEndereco.Name = "lblImpEndereco";
            this.lblImpEndereco.Size = new System.Drawing.Size(296, 104);
            this.lblImpEndereco.TabIndex = 52;
            this.lblImpEndereco.Text = "Impressora Local:\n   Endereço é o nome da Impressora Adicionada no Windows\n\nImpres" +
    "sora Compartilhada:\n   Endereço é \\\\nome do Micro\\nome Impressora\n\nDLL\n   Endereço é" +
    " a porta COM1, LPT1, USB, IP";
            // 
            // btnImpAbrirGaveta
            // 
            this.btnImpAbrirGaveta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImpAbrirGaveta.Location = new System.Drawing.Point(202, 492);
            this.btnImpAbrirGaveta.Name = "btnImpAbrirGaveta";
            this.btnImpAbrirGaveta.Size = new System.Drawing.Size(89, 37);
            this.btnImpAbrirGaveta.TabIndex = 32;
            this.btnImpAbrirGaveta.Text = "Abrir Gaveta";
            this.btnImpAbrirGaveta.UseVisualStyleBackColor = true;
            this.btnImpAbrirGaveta.Click += new System.EventHandler(this.btnImpAbrirGaveta_Click);
            // 
            // lblImpVelocidade
            // 
            this.lblImpVelocidade.AutoSize = true;
            this.lblImpVelocidade.Location = new System.Drawing.Point(30, 191);
            this.lblImpVelocidade.Name = "lblImpVelocidade";
            this.lblImpVelocidade.Size = new System.Drawing.Size(63, 13);
            this.lblImpVelocidade.TabIndex = 54;
            this.lblImpVelocidade.Text = "Velocidade:";
            this.lblImpVelocidade.Visible = false;
            // 
            // btnSATVenda
            // 
            this.btnSATVenda.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSATVenda.Location = new System.Drawing.Point(344, 575);
            this.btnSATVenda.Name = "btnSATVenda";
            this.btnSATVenda.Size = new System.Drawing.Size(256, 43);
            this.btnSATVenda.TabIndex = 110;
            this.btnSATVenda.Text = "Vender SAT  desenvolvimento";
            this.btnSATVenda.UseVisualStyleBackColor = true;
            this.btnSATVenda.Click += new System.EventHandler(this.btnSATVenda_Click);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(312, 69);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(277, 13);
            this.label32.TabIndex = 55;
            this.label32.Text = "Nome para identificação no Sistema. Ex: BAR, COZINHA";
            // 
            // btnImprimirTesteStatus
            // 
            this.btnImprimirTesteStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimirTesteStatus.Location = new System.Drawing.Point(12, 535);
            this.btnImprimirTesteStatus.Name = "btnImprimirTesteStatus";
            this.btnImprimirTesteStatus.Size = new System.Drawing.Size(279, 37);
            this.btnImprimirTesteStatus.TabIndex = 33;
            this.btnImprimirTesteStatus.Text = "Imprimir página de teste + Status";
            this.btnImprimirTesteStatus.UseVisualStyleBackColor = true;
            this.btnImprimirTesteStatus.Click += new System.EventHandler(this.btnImprimirTesteStatus_Click);
            // 
            // ckbImpCortaPapel
            // 
            this.ckbImpCortaPapel.AutoSize = true;
            this.ckbImpCortaPapel.Location = new System.Drawing.Point(14, 235);
            this.ckbImpCortaPapel.Name = "ckbImpCortaPapel";
            this.ckbImpCortaPapel.Size = new System.Drawing.Size(81, 17);
            this.ckbImpCortaPapel.TabIndex = 7;
            this.ckbImpCortaPapel.Text = "Corta Papel";
            this.ckbImpCortaPapel.UseVisualStyleBackColor = true;
            // 
            // btnImpStatus
            // 
            this.btnImpStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImpStatus.Location = new System.Drawing.Point(107, 492);
            this.btnImpStatus.Name = "btnImpStatus";
            this.btnImpStatus.Size = new System.Drawing.Size(89, 37);
            this.btnImpStatus.TabIndex = 31;
            this.btnImpStatus.Text = "Status";
            this.btnImpStatus.UseVisualStyleBackColor = true;
            this.btnImpStatus.Click += new System.EventHandler(this.btnImpStatus_Click);
            // 
            // ckbImpAbreGaveta
            // 
            this.ckbImpAbreGaveta.AutoSize = true;
            this.ckbImpAbreGaveta.Location = new System.Drawing.Point(123, 235);
            this.ckbImpAbreGaveta.Name = "ckbImpAbreGaveta";
            this.ckbImpAbreGaveta.Size = new System.Drawing.Size(86, 17);
            this.ckbImpAbreGaveta.TabIndex = 8;
            this.ckbImpAbreGaveta.Text = "Abre Gaveta";
            this.ckbImpAbreGaveta.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(688, 258);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(80, 65);
            this.label16.TabIndex = 107;
            this.label16.Text = "BEMATECH\r\n   100S   42  56\r\n   2500   48  64\r\n   4000\r\n   4200";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(129, 273);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(126, 13);
            this.label24.TabIndex = 102;
            this.label24.Text = "Nº Colunas Condensado:";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(553, 261);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(89, 39);
            this.label74.TabIndex = 106;
            this.label74.Text = "DARUMA\r\n   DR700   48  56\r\n   DR800   48  64";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(312, 273);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(90, 39);
            this.label36.TabIndex = 103;
            this.label36.Text = "EPSON\r\n   TM-T20  48  64\r\n   TM-T81  42  56";
            // 
            // btnImprimirSAT
            // 
            this.btnImprimirSAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimirSAT.Location = new System.Drawing.Point(12, 578);
            this.btnImprimirSAT.Name = "btnImprimirSAT";
            this.btnImprimirSAT.Size = new System.Drawing.Size(89, 37);
            this.btnImprimirSAT.TabIndex = 34;
            this.btnImprimirSAT.Text = "Imprimir SAT";
            this.btnImprimirSAT.UseVisualStyleBackColor = true;
            this.btnImprimirSAT.Click += new System.EventHandler(this.btnImprimirSAT_Click);
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(431, 273);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(83, 39);
            this.label88.TabIndex = 104;
            this.label88.Text = "SWEDA\r\n   SI150   48  64\r\n   SI300   42  56";
            // 
            // btnImpPaginaTeste
            // 
            this.btnImpPaginaTeste.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImpPaginaTeste.Location = new System.Drawing.Point(12, 492);
            this.btnImpPaginaTeste.Name = "btnImpPaginaTeste";
            this.btnImpPaginaTeste.Size = new System.Drawing.Size(89, 37);
            this.btnImpPaginaTeste.TabIndex = 30;
            this.btnImpPaginaTeste.Text = "Imprimir Página de Teste";
            this.btnImpPaginaTeste.UseVisualStyleBackColor = true;
            this.btnImpPaginaTeste.Click += new System.EventHandler(this.btnImpPaginaTeste_Click);
            // 
            // tabColunasConfig
            // 
            this.tabColunasConfig.Controls.Add(this.tabControl3);
            this.tabColunasConfig.Location = new System.Drawing.Point(4, 22);
            this.tabColunasConfig.Name = "tabColunasConfig";
            this.tabColunasConfig.Size = new System.Drawing.Size(1000, 626);
            this.tabColunasConfig.TabIndex = 9;
            this.tabColunasConfig.Text = "Config. Colunas";
            this.tabColunasConfig.UseVisualStyleBackColor = true;
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tbFornecedor);
            this.tabControl3.Controls.Add(this.tbProdEsp);
            this.tabControl3.Controls.Add(this.tbFuncionario);
            this.tabControl3.Controls.Add(this.tbCliente);
            this.tabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl3.Location = new System.Drawing.Point(0, 0);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(1000, 626);
            this.tabControl3.TabIndex = 0;
            // 
            // tbFornecedor
            // 
            this.tbFornecedor.Controls.Add(this.label40);
            this.tbFornecedor.Controls.Add(this.label41);
            this.tbFornecedor.Controls.Add(this.txtColunasFornecedor);
            this.tbFornecedor.Location = new System.Drawing.Point(4, 22);
            this.tbFornecedor.Name = "tbFornecedor";
            this.tbFornecedor.Padding = new System.Windows.Forms.Padding(3);
            this.tbFornecedor.Size = new System.Drawing.Size(992, 600);
            this.tbFornecedor.TabIndex = 0;
            this.tbFornecedor.Text = "Fornecedor";
            this.tbFornecedor.UseVisualStyleBackColor = true;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(22, 22);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(70, 13);
            this.label40.TabIndex = 7;
            this.label40.Text = "Parametro 20";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(22, 51);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(48, 13);
            this.label41.TabIndex = 6;
            this.label41.Text = "Colunas:";
            // 
            // txtColunasFornecedor
            // 
            this.txtColunasFornecedor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtColunasFornecedor.Location = new System.Drawing.Point(76, 48);
            this.txtColunasFornecedor.Multiline = true;
            this.txtColunasFornecedor.Name = "txtColunasFornecedor";
            this.txtColunasFornecedor.Size = new System.Drawing.Size(551, 190);
            this.txtColunasFornecedor.TabIndex = 5;
            // 
            // tbProdEsp
            // 
            this.tbProdEsp.Controls.Add(this.label122);
            this.tbProdEsp.Controls.Add(this.txtColunasPDVProduto);
            this.tbProdEsp.Controls.Add(this.label38);
            this.tbProdEsp.Controls.Add(this.label37);
            this.tbProdEsp.Controls.Add(this.txtColunasProdEsp);
            this.tbProdEsp.Location = new System.Drawing.Point(4, 22);
            this.tbProdEsp.Name = "tbProdEsp";
            this.tbProdEsp.Size = new System.Drawing.Size(992, 600);
            this.tbProdEsp.TabIndex = 1;
            this.tbProdEsp.Text = "Produto Específico";
            this.tbProdEsp.UseVisualStyleBackColor = true;
            // 
            // label122
            // 
            this.label122.AutoSize = true;
            this.label122.Location = new System.Drawing.Point(73, 302);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(211, 13);
            this.label122.TabIndex = 6;
            this.label122.Text = "Pesquisa por descrição no PDV(produto p):";
            // 
            // txtColunasPDVProduto
            // 
            this.txtColunasPDVProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtColunasPDVProduto.Location = new System.Drawing.Point(76, 318);
            this.txtColunasPDVProduto.Multiline = true;
            this.txtColunasPDVProduto.Name = "txtColunasPDVProduto";
            this.txtColunasPDVProduto.Size = new System.Drawing.Size(551, 190);
            this.txtColunasPDVProduto.TabIndex = 5;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(22, 22);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(70, 13);
            this.label38.TabIndex = 4;
            this.label38.Text = "Parametro 21";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(22, 50);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(48, 13);
            this.label37.TabIndex = 3;
            this.label37.Text = "Colunas:";
            // 
            // txtColunasProdEsp
            // 
            this.txtColunasProdEsp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtColunasProdEsp.Location = new System.Drawing.Point(76, 47);
            this.txtColunasProdEsp.Multiline = true;
            this.txtColunasProdEsp.Name = "txtColunasProdEsp";
            this.txtColunasProdEsp.Size = new System.Drawing.Size(551, 190);
            this.txtColunasProdEsp.TabIndex = 0;
            // 
            // tbFuncionario
            // 
            this.tbFuncionario.Controls.Add(this.label42);
            this.tbFuncionario.Controls.Add(this.label43);
            this.tbFuncionario.Controls.Add(this.txtColunasFuncionario);
            this.tbFuncionario.Location = new System.Drawing.Point(4, 22);
            this.tbFuncionario.Name = "tbFuncionario";
            this.tbFuncionario.Size = new System.Drawing.Size(992, 600);
            this.tbFuncionario.TabIndex = 2;
            this.tbFuncionario.Text = "Funcionário";
            this.tbFuncionario.UseVisualStyleBackColor = true;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(22, 22);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(70, 13);
            this.label42.TabIndex = 7;
            this.label42.Text = "Parametro 22";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(22, 55);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(48, 13);
            this.label43.TabIndex = 6;
            this.label43.Text = "Colunas:";
            // 
            // txtColunasFuncionario
            // 
            this.txtColunasFuncionario.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtColunasFuncionario.Location = new System.Drawing.Point(76, 52);
            this.txtColunasFuncionario.Multiline = true;
            this.txtColunasFuncionario.Name = "txtColunasFuncionario";
            this.txtColunasFuncionario.Size = new System.Drawing.Size(551, 190);
            this.txtColunasFuncionario.TabIndex = 5;
            // 
            // tbCliente
            // 
            this.tbCliente.Controls.Add(this.label108);
            this.tbCliente.Controls.Add(this.label107);
            this.tbCliente.Controls.Add(this.label106);
            this.tbCliente.Controls.Add(this.label105);
            this.tbCliente.Controls.Add(this.txtClienteSub4);
            this.tbCliente.Controls.Add(this.txtClienteSub3);
            this.tbCliente.Controls.Add(this.txtClienteSub2);
            this.tbCliente.Controls.Add(this.txtClienteSub1);
            this.tbCliente.Controls.Add(this.label104);
            this.tbCliente.Controls.Add(this.label39);
            this.tbCliente.Controls.Add(this.txtColunasCliente);
            this.tbCliente.Controls.Add(this.label33);
            this.tbCliente.Location = new System.Drawing.Point(4, 22);
            this.tbCliente.Name = "tbCliente";
            this.tbCliente.Size = new System.Drawing.Size(992, 600);
            this.tbCliente.TabIndex = 3;
            this.tbCliente.Text = "Cliente";
            this.tbCliente.UseVisualStyleBackColor = true;
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Location = new System.Drawing.Point(48, 387);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(22, 13);
            this.label108.TabIndex = 14;
            this.label108.Text = "4)  ";
            // 
            // label107
            // 
            this.label107.AutoSize = true;
            this.label107.Location = new System.Drawing.Point(48, 361);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(22, 13);
            this.label107.TabIndex = 13;
            this.label107.Text = "3)  ";
            // 
            // label106
            // 
            this.label106.AutoSize = true;
            this.label106.Location = new System.Drawing.Point(48, 335);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(22, 13);
            this.label106.TabIndex = 12;
            this.label106.Text = "2)  ";
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Location = new System.Drawing.Point(48, 309);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(22, 13);
            this.label105.TabIndex = 11;
            this.label105.Text = "1)  ";
            // 
            // txtClienteSub4
            // 
            this.txtClienteSub4.Location = new System.Drawing.Point(76, 384);
            this.txtClienteSub4.Name = "txtClienteSub4";
            this.txtClienteSub4.Size = new System.Drawing.Size(118, 20);
            this.txtClienteSub4.TabIndex = 10;
            // 
            // txtClienteSub3
            // 
            this.txtClienteSub3.Location = new System.Drawing.Point(76, 358);
            this.txtClienteSub3.Name = "txtClienteSub3";
            this.txtClienteSub3.Size = new System.Drawing.Size(118, 20);
            this.txtClienteSub3.TabIndex = 9;
            // 
            // txtClienteSub2
            // 
            this.txtClienteSub2.Location = new System.Drawing.Point(76, 332);
            this.txtClienteSub2.Name = "txtClienteSub2";
            this.txtClienteSub2.Size = new System.Drawing.Size(118, 20);
            this.txtClienteSub2.TabIndex = 8;
            // 
            // txtClienteSub1
            // 
            this.txtClienteSub1.Location = new System.Drawing.Point(76, 306);
            this.txtClienteSub1.Name = "txtClienteSub1";
            this.txtClienteSub1.Size = new System.Drawing.Size(118, 20);
            this.txtClienteSub1.TabIndex = 7;
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Location = new System.Drawing.Point(22, 276);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(121, 13);
            this.label104.TabIndex = 6;
            this.label104.Text = "Subdivisão dos clientes:";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(22, 53);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(48, 13);
            this.label39.TabIndex = 5;
            this.label39.Text = "Colunas:";
            // 
            // txtColunasCliente
            // 
            this.txtColunasCliente.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtColunasCliente.Location = new System.Drawing.Point(76, 53);
            this.txtColunasCliente.Multiline = true;
            this.txtColunasCliente.Name = "txtColunasCliente";
            this.txtColunasCliente.Size = new System.Drawing.Size(551, 190);
            this.txtColunasCliente.TabIndex = 4;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(22, 22);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(70, 13);
            this.label33.TabIndex = 2;
            this.label33.Text = "Parametro 23";
            // 
            // tabTabelasPreco
            // 
            this.tabTabelasPreco.Controls.Add(this.txtTab4);
            this.tabTabelasPreco.Controls.Add(this.label47);
            this.tabTabelasPreco.Controls.Add(this.txtTab3);
            this.tabTabelasPreco.Controls.Add(this.label46);
            this.tabTabelasPreco.Controls.Add(this.txtTab2);
            this.tabTabelasPreco.Controls.Add(this.label45);
            this.tabTabelasPreco.Controls.Add(this.txtTab1);
            this.tabTabelasPreco.Controls.Add(this.label44);
            this.tabTabelasPreco.Location = new System.Drawing.Point(4, 22);
            this.tabTabelasPreco.Name = "tabTabelasPreco";
            this.tabTabelasPreco.Padding = new System.Windows.Forms.Padding(3);
            this.tabTabelasPreco.Size = new System.Drawing.Size(1000, 626);
            this.tabTabelasPreco.TabIndex = 10;
            this.tabTabelasPreco.Text = "Tabela Preço";
            this.tabTabelasPreco.UseVisualStyleBackColor = true;
            // 
            // txtTab4
            // 
            this.txtTab4.Location = new System.Drawing.Point(109, 146);
            this.txtTab4.Name = "txtTab4";
            this.txtTab4.Size = new System.Drawing.Size(100, 20);
            this.txtTab4.TabIndex = 7;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(36, 149);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(67, 13);
            this.label47.TabIndex = 6;
            this.label47.Text = "Descrição 4:";
            // 
            // txtTab3
            // 
            this.txtTab3.Location = new System.Drawing.Point(109, 106);
            this.txtTab3.Name = "txtTab3";
            this.txtTab3.Size = new System.Drawing.Size(100, 20);
            this.txtTab3.TabIndex = 5;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(36, 109);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(67, 13);
            this.label46.TabIndex = 4;
            this.label46.Text = "Descrição 3:";
            // 
            // txtTab2
            // 
            this.txtTab2.Location = new System.Drawing.Point(109, 66);
            this.txtTab2.Name = "txtTab2";
            this.txtTab2.Size = new System.Drawing.Size(100, 20);
            this.txtTab2.TabIndex = 3;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(36, 69);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(67, 13);
            this.label45.TabIndex = 2;
            this.label45.Text = "Descrição 2:";
            // 
            // txtTab1
            // 
            this.txtTab1.Location = new System.Drawing.Point(109, 26);
            this.txtTab1.Name = "txtTab1";
            this.txtTab1.Size = new System.Drawing.Size(100, 20);
            this.txtTab1.TabIndex = 1;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(36, 29);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(67, 13);
            this.label44.TabIndex = 0;
            this.label44.Text = "Descrição 1:";
            // 
            // tabEmail
            // 
            this.tabEmail.Controls.Add(this.txtEmailTestePara);
            this.tabEmail.Controls.Add(this.label66);
            this.tabEmail.Controls.Add(this.btnEmailTeste);
            this.tabEmail.Controls.Add(this.ckbSSLEmail);
            this.tabEmail.Controls.Add(this.txtMascaraEmail);
            this.tabEmail.Controls.Add(this.label57);
            this.tabEmail.Controls.Add(this.txtPortaEmail);
            this.tabEmail.Controls.Add(this.label53);
            this.tabEmail.Controls.Add(this.txtSmtpEmail);
            this.tabEmail.Controls.Add(this.label54);
            this.tabEmail.Controls.Add(this.txtSenhaEmail);
            this.tabEmail.Controls.Add(this.label55);
            this.tabEmail.Controls.Add(this.txtEmail);
            this.tabEmail.Controls.Add(this.label56);
            this.tabEmail.Location = new System.Drawing.Point(4, 22);
            this.tabEmail.Name = "tabEmail";
            this.tabEmail.Padding = new System.Windows.Forms.Padding(3);
            this.tabEmail.Size = new System.Drawing.Size(1000, 626);
            this.tabEmail.TabIndex = 11;
            this.tabEmail.Text = "Email";
            this.tabEmail.UseVisualStyleBackColor = true;
            // 
            // txtEmailTestePara
            // 
            this.txtEmailTestePara.Location = new System.Drawing.Point(65, 370);
            this.txtEmailTestePara.Name = "txtEmailTestePara";
            this.txtEmailTestePara.Size = new System.Drawing.Size(302, 20);
            this.txtEmailTestePara.TabIndex = 6;
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(27, 373);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(32, 13);
            this.label66.TabIndex = 22;
            this.label66.Text = "Para:";
            // 
            // btnEmailTeste
            // 
            this.btnEmailTeste.Location = new System.Drawing.Point(25, 396);
            this.btnEmailTeste.Name = "btnEmailTeste";
            this.btnEmailTeste.Size = new System.Drawing.Size(342, 58);
            this.btnEmailTeste.TabIndex = 7;
            this.btnEmailTeste.Text = "Teste envio de email";
            this.btnEmailTeste.UseVisualStyleBackColor = true;
            this.btnEmailTeste.Click += new System.EventHandler(this.btnEmailTeste_Click);
            // 
            // ckbSSLEmail
            // 
            this.ckbSSLEmail.AutoSize = true;
            this.ckbSSLEmail.Location = new System.Drawing.Point(79, 238);
            this.ckbSSLEmail.Name = "ckbSSLEmail";
            this.ckbSSLEmail.Size = new System.Drawing.Size(68, 17);
            this.ckbSSLEmail.TabIndex = 5;
            this.ckbSSLEmail.Text = "Usa SSL";
            this.ckbSSLEmail.UseVisualStyleBackColor = true;
            // 
            // txtMascaraEmail
            // 
            this.txtMascaraEmail.Location = new System.Drawing.Point(79, 37);
            this.txtMascaraEmail.Name = "txtMascaraEmail";
            this.txtMascaraEmail.Size = new System.Drawing.Size(299, 20);
            this.txtMascaraEmail.TabIndex = 0;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(22, 40);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(51, 13);
            this.label57.TabIndex = 16;
            this.label57.Text = "Mascara:";
            // 
            // txtPortaEmail
            // 
            this.txtPortaEmail.Location = new System.Drawing.Point(79, 198);
            this.txtPortaEmail.Name = "txtPortaEmail";
            this.txtPortaEmail.Size = new System.Drawing.Size(299, 20);
            this.txtPortaEmail.TabIndex = 4;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(38, 201);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(35, 13);
            this.label53.TabIndex = 14;
            this.label53.Text = "Porta:";
            // 
            // txtSmtpEmail
            // 
            this.txtSmtpEmail.Location = new System.Drawing.Point(79, 158);
            this.txtSmtpEmail.Name = "txtSmtpEmail";
            this.txtSmtpEmail.Size = new System.Drawing.Size(299, 20);
            this.txtSmtpEmail.TabIndex = 3;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(33, 161);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(40, 13);
            this.label54.TabIndex = 12;
            this.label54.Text = "SMTP:";
            // 
            // txtSenhaEmail
            // 
            this.txtSenhaEmail.Location = new System.Drawing.Point(79, 118);
            this.txtSenhaEmail.Name = "txtSenhaEmail";
            this.txtSenhaEmail.PasswordChar = '*';
            this.txtSenhaEmail.Size = new System.Drawing.Size(299, 20);
            this.txtSenhaEmail.TabIndex = 2;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(32, 121);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(41, 13);
            this.label55.TabIndex = 10;
            this.label55.Text = "Senha:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(79, 78);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(299, 20);
            this.txtEmail.TabIndex = 1;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(38, 81);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(35, 13);
            this.label56.TabIndex = 8;
            this.label56.Text = "Email:";
            // 
            // tabNFe
            // 
            this.tabNFe.Controls.Add(this.label20);
            this.tabNFe.Controls.Add(this.txtCNPJContador);
            this.tabNFe.Controls.Add(this.btnNFeRemoverIdentacao);
            this.tabNFe.Controls.Add(this.label143);
            this.tabNFe.Controls.Add(this.cbNFeAmbiente);
            this.tabNFe.Controls.Add(this.ckbNFeAlteracaoManualXML);
            this.tabNFe.Controls.Add(this.txtNFeAlqCredSN);
            this.tabNFe.Controls.Add(this.label81);
            this.tabNFe.Controls.Add(this.label103);
            this.tabNFe.Controls.Add(this.btnNFeLogo);
            this.tabNFe.Controls.Add(this.label102);
            this.tabNFe.Controls.Add(this.txtNFePathLogo);
            this.tabNFe.Controls.Add(this.tabControl);
            this.tabNFe.Controls.Add(this.label68);
            this.tabNFe.Controls.Add(this.label64);
            this.tabNFe.Controls.Add(this.txtNFeCFOP);
            this.tabNFe.Controls.Add(this.txtNFeNatureza);
            this.tabNFe.Location = new System.Drawing.Point(4, 22);
            this.tabNFe.Name = "tabNFe";
            this.tabNFe.Padding = new System.Windows.Forms.Padding(3);
            this.tabNFe.Size = new System.Drawing.Size(1000, 626);
            this.tabNFe.TabIndex = 12;
            this.tabNFe.Text = "NFe";
            this.tabNFe.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(37, 181);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(136, 13);
            this.label20.TabIndex = 45;
            this.label20.Text = "CNPJ ou CPF do Contador:";
            // 
            // txtCNPJContador
            // 
            this.txtCNPJContador.Cor = true;
            this.txtCNPJContador.DecimalConverte = false;
            this.txtCNPJContador.DecimalFormat = null;
            this.txtCNPJContador.Location = new System.Drawing.Point(179, 178);
            this.txtCNPJContador.Name = "txtCNPJContador";
            this.txtCNPJContador.Size = new System.Drawing.Size(175, 20);
            this.txtCNPJContador.TabIndex = 44;
            this.txtCNPJContador.TabSend = true;
            // 
            // btnNFeRemoverIdentacao
            // 
            this.btnNFeRemoverIdentacao.Location = new System.Drawing.Point(438, 228);
            this.btnNFeRemoverIdentacao.Name = "btnNFeRemoverIdentacao";
            this.btnNFeRemoverIdentacao.Size = new System.Drawing.Size(134, 23);
            this.btnNFeRemoverIdentacao.TabIndex = 43;
            this.btnNFeRemoverIdentacao.Text = "Remover indentação";
            this.btnNFeRemoverIdentacao.UseVisualStyleBackColor = true;
            this.btnNFeRemoverIdentacao.Click += new System.EventHandler(this.btnNFeRemoverIdentacao_Click);
            // 
            // label143
            // 
            this.label143.AutoSize = true;
            this.label143.Location = new System.Drawing.Point(37, 231);
            this.label143.Name = "label143";
            this.label143.Size = new System.Drawing.Size(54, 13);
            this.label143.TabIndex = 42;
            this.label143.Text = "Ambiente:";
            // 
            // cbNFeAmbiente
            // 
            this.cbNFeAmbiente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNFeAmbiente.FormattingEnabled = true;
            this.cbNFeAmbiente.Items.AddRange(new object[] {
            "Producao",
            "Homologacao"});
            this.cbNFeAmbiente.ItemsFromFile = false;
            this.cbNFeAmbiente.Location = new System.Drawing.Point(97, 228);
            this.cbNFeAmbiente.Name = "cbNFeAmbiente";
            this.cbNFeAmbiente.Size = new System.Drawing.Size(204, 21);
            this.cbNFeAmbiente.TabIndex = 41;
            // 
            // ckbNFeAlteracaoManualXML
            // 
            this.ckbNFeAlteracaoManualXML.AutoSize = true;
            this.ckbNFeAlteracaoManualXML.Location = new System.Drawing.Point(657, 230);
            this.ckbNFeAlteracaoManualXML.Name = "ckbNFeAlteracaoManualXML";
            this.ckbNFeAlteracaoManualXML.Size = new System.Drawing.Size(134, 17);
            this.ckbNFeAlteracaoManualXML.TabIndex = 31;
            this.ckbNFeAlteracaoManualXML.Text = "Alteracao Manual XML";
            this.ckbNFeAlteracaoManualXML.UseVisualStyleBackColor = true;
            // 
            // txtNFeAlqCredSN
            // 
            this.txtNFeAlqCredSN.Cor = true;
            this.txtNFeAlqCredSN.DecimalConverte = false;
            this.txtNFeAlqCredSN.DecimalFormat = null;
            this.txtNFeAlqCredSN.Location = new System.Drawing.Point(606, 45);
            this.txtNFeAlqCredSN.Name = "txtNFeAlqCredSN";
            this.txtNFeAlqCredSN.Size = new System.Drawing.Size(185, 20);
            this.txtNFeAlqCredSN.TabIndex = 2;
            this.txtNFeAlqCredSN.TabSend = true;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(603, 29);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(165, 13);
            this.label81.TabIndex = 37;
            this.label81.Text = "Aliquota Crédito Simples Nacional";
            // 
            // label103
            // 
            this.label103.Location = new System.Drawing.Point(37, 123);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(412, 26);
            this.label103.TabIndex = 40;
            this.label103.Text = "A imagem deve ser um arquivo jpg de 339 x 114 pixels que deverá ter os dados cada" +
    "strais do emitente da NF-e, pois a imagem irá ocupar todo o quadro do emissor.";
            // 
            // btnNFeLogo
            // 
            this.btnNFeLogo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNFeLogo.Location = new System.Drawing.Point(756, 91);
            this.btnNFeLogo.Name = "btnNFeLogo";
            this.btnNFeLogo.Size = new System.Drawing.Size(35, 31);
            this.btnNFeLogo.TabIndex = 4;
            this.btnNFeLogo.Text = "...";
            this.btnNFeLogo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnNFeLogo.UseVisualStyleBackColor = true;
            this.btnNFeLogo.Click += new System.EventHandler(this.btnNFeLogo_Click);
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(37, 84);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(51, 13);
            this.label102.TabIndex = 38;
            this.label102.Text = "Logotipo:";
            // 
            // txtNFePathLogo
            // 
            this.txtNFePathLogo.Cor = true;
            this.txtNFePathLogo.DecimalConverte = false;
            this.txtNFePathLogo.DecimalFormat = null;
            this.txtNFePathLogo.Location = new System.Drawing.Point(40, 100);
            this.txtNFePathLogo.Name = "txtNFePathLogo";
            this.txtNFePathLogo.Size = new System.Drawing.Size(710, 20);
            this.txtNFePathLogo.TabIndex = 3;
            this.txtNFePathLogo.TabSend = true;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage12);
            this.tabControl.Controls.Add(this.tabPage16);
            this.tabControl.Controls.Add(this.tabPage17);
            this.tabControl.Controls.Add(this.tabPage18);
            this.tabControl.Controls.Add(this.tabPage19);
            this.tabControl.Controls.Add(this.tabPage5);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabControl.Location = new System.Drawing.Point(3, 300);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(994, 323);
            this.tabControl.TabIndex = 5;
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.label70);
            this.tabPage12.Controls.Add(this.cbNFeIcmsCST);
            this.tabPage12.Location = new System.Drawing.Point(4, 22);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage12.Size = new System.Drawing.Size(986, 297);
            this.tabPage12.TabIndex = 0;
            this.tabPage12.Text = "ICMS";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(30, 26);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(31, 13);
            this.label70.TabIndex = 17;
            this.label70.Text = "CST:";
            // 
            // cbNFeIcmsCST
            // 
            this.cbNFeIcmsCST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNFeIcmsCST.FormattingEnabled = true;
            this.cbNFeIcmsCST.ItemsFromFile = false;
            this.cbNFeIcmsCST.Location = new System.Drawing.Point(67, 23);
            this.cbNFeIcmsCST.Name = "cbNFeIcmsCST";
            this.cbNFeIcmsCST.Size = new System.Drawing.Size(704, 21);
            this.cbNFeIcmsCST.TabIndex = 16;
            // 
            // tabPage16
            // 
            this.tabPage16.Controls.Add(this.label35);
            this.tabPage16.Controls.Add(this.txtNFeIpiAlq);
            this.tabPage16.Controls.Add(this.label71);
            this.tabPage16.Controls.Add(this.cbNFeIpiCST);
            this.tabPage16.Location = new System.Drawing.Point(4, 22);
            this.tabPage16.Name = "tabPage16";
            this.tabPage16.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage16.Size = new System.Drawing.Size(986, 297);
            this.tabPage16.TabIndex = 1;
            this.tabPage16.Text = "IPI";
            this.tabPage16.UseVisualStyleBackColor = true;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(13, 72);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(48, 13);
            this.label35.TabIndex = 37;
            this.label35.Text = "Aliquota:";
            // 
            // txtNFeIpiAlq
            // 
            this.txtNFeIpiAlq.Cor = true;
            this.txtNFeIpiAlq.DecimalConverte = false;
            this.txtNFeIpiAlq.DecimalFormat = null;
            this.txtNFeIpiAlq.Location = new System.Drawing.Point(67, 69);
            this.txtNFeIpiAlq.Name = "txtNFeIpiAlq";
            this.txtNFeIpiAlq.Size = new System.Drawing.Size(66, 20);
            this.txtNFeIpiAlq.TabIndex = 36;
            this.txtNFeIpiAlq.TabSend = true;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(30, 26);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(31, 13);
            this.label71.TabIndex = 19;
            this.label71.Text = "CST:";
            // 
            // cbNFeIpiCST
            // 
            this.cbNFeIpiCST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNFeIpiCST.FormattingEnabled = true;
            this.cbNFeIpiCST.Items.AddRange(new object[] {
            "     - Não tributado",
            "00 - Entrada com recuperação de crédito",
            "01 - Entrada tributada com alíquota zero",
            "02 - Entrada isenta",
            "03 - Entrada não-tributada",
            "04 - Entrada imune",
            "05 - Entrada com suspensão",
            "49 - Outras entradas",
            "50 - Saída tributada",
            "51 - Saída tributada com alíquota zero",
            "52 - Saída isenta",
            "53 - Saída não-tributada",
            "54 - Saída imune",
            "55 - Saída com suspensão",
            "99 - Outras Saídas"});
            this.cbNFeIpiCST.ItemsFromFile = false;
            this.cbNFeIpiCST.Location = new System.Drawing.Point(67, 23);
            this.cbNFeIpiCST.Name = "cbNFeIpiCST";
            this.cbNFeIpiCST.Size = new System.Drawing.Size(704, 21);
            this.cbNFeIpiCST.TabIndex = 18;
            // 
            // tabPage17
            // 
            this.tabPage17.Controls.Add(this.label69);
            this.tabPage17.Controls.Add(this.txtNFePisAlq);
            this.tabPage17.Controls.Add(this.cbNFePisCST);
            this.tabPage17.Controls.Add(this.label72);
            this.tabPage17.Location = new System.Drawing.Point(4, 22);
            this.tabPage17.Name = "tabPage17";
            this.tabPage17.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage17.Size = new System.Drawing.Size(986, 297);
            this.tabPage17.TabIndex = 2;
            this.tabPage17.Text = "PIS";
            this.tabPage17.UseVisualStyleBackColor = true;
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(13, 72);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(48, 13);
            this.label69.TabIndex = 39;
            this.label69.Text = "Aliquota:";
            // 
            // txtNFePisAlq
            // 
            this.txtNFePisAlq.Cor = true;
            this.txtNFePisAlq.DecimalConverte = false;
            this.txtNFePisAlq.DecimalFormat = null;
            this.txtNFePisAlq.Location = new System.Drawing.Point(67, 69);
            this.txtNFePisAlq.Name = "txtNFePisAlq";
            this.txtNFePisAlq.Size = new System.Drawing.Size(66, 20);
            this.txtNFePisAlq.TabIndex = 38;
            this.txtNFePisAlq.TabSend = true;
            // 
            // cbNFePisCST
            // 
            this.cbNFePisCST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNFePisCST.FormattingEnabled = true;
            this.cbNFePisCST.Items.AddRange(new object[] {
            "01 - Operação Tributável (base de cálculo = valor da operação (alíquota normal (" +
                "cumulativo/não cumulativo))).",
            "02 - Operação Tributável (base de cálculo = valor da operação (alíquota diferenci" +
                "ada))",
            "03 - Operação Tributável (base de cálculo = quantidade vendida (alíquota por unid" +
                "ade de produto))",
            "04 - Operação Tributável (tributação monofásica (alíquota zero))",
            "06 - Operação Tributável (alíquota zero)",
            "07 - Operação Isenta da Contribuição.",
            "08 - Operação Sem Incidência da Contribuição.",
            "09 - Operação com Suspensão da Contribuição.",
            "49 - Outras Operações de Saída",
            "99 - Outras Operações"});
            this.cbNFePisCST.ItemsFromFile = false;
            this.cbNFePisCST.Location = new System.Drawing.Point(67, 23);
            this.cbNFePisCST.Name = "cbNFePisCST";
            this.cbNFePisCST.Size = new System.Drawing.Size(704, 21);
            this.cbNFePisCST.TabIndex = 20;
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(30, 26);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(31, 13);
            this.label72.TabIndex = 19;
            this.label72.Text = "CST:";
            // 
            // tabPage18
            // 
            this.tabPage18.Controls.Add(this.label112);
            this.tabPage18.Controls.Add(this.txtNFeCofinsAlq);
            this.tabPage18.Controls.Add(this.cbNFeCofinsCST);
            this.tabPage18.Controls.Add(this.label73);
            this.tabPage18.Location = new System.Drawing.Point(4, 22);
            this.tabPage18.Name = "tabPage18";
            this.tabPage18.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage18.Size = new System.Drawing.Size(986, 297);
            this.tabPage18.TabIndex = 3;
            this.tabPage18.Text = "COFINS";
            this.tabPage18.UseVisualStyleBackColor = true;
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(13, 72);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(48, 13);
            this.label112.TabIndex = 39;
            this.label112.Text = "Aliquota:";
            // 
            // txtNFeCofinsAlq
            // 
            this.txtNFeCofinsAlq.Cor = true;
            this.txtNFeCofinsAlq.DecimalConverte = false;
            this.txtNFeCofinsAlq.DecimalFormat = null;
            this.txtNFeCofinsAlq.Location = new System.Drawing.Point(67, 69);
            this.txtNFeCofinsAlq.Name = "txtNFeCofinsAlq";
            this.txtNFeCofinsAlq.Size = new System.Drawing.Size(66, 20);
            this.txtNFeCofinsAlq.TabIndex = 38;
            this.txtNFeCofinsAlq.TabSend = true;
            // 
            // cbNFeCofinsCST
            // 
            this.cbNFeCofinsCST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNFeCofinsCST.FormattingEnabled = true;
            this.cbNFeCofinsCST.Items.AddRange(new object[] {
            "01 - Operação Tributável (base de cálculo = valor da operação (alíquota normal (" +
                "cumulativo/não cumulativo))).",
            "02 - Operação Tributável (base de cálculo = valor da operação (alíquota diferenci" +
                "ada))",
            "03 - Operação Tributável (base de cálculo = quantidade vendida (alíquota por unid" +
                "ade de produto))",
            "04 - Operação Tributável (tributação monofásica (alíquota zero))",
            "06 - Operação Tributável (alíquota zero)",
            "07 - Operação Isenta da Contribuição.",
            "08 - Operação Sem Incidência da Contribuição.",
            "09 - Operação com Suspensão da Contribuição.",
            "49 - Outras Operações de Saída",
            "99 - Outras Operações"});
            this.cbNFeCofinsCST.ItemsFromFile = false;
            this.cbNFeCofinsCST.Location = new System.Drawing.Point(67, 23);
            this.cbNFeCofinsCST.Name = "cbNFeCofinsCST";
            this.cbNFeCofinsCST.Size = new System.Drawing.Size(704, 21);
            this.cbNFeCofinsCST.TabIndex = 20;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(30, 26);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(31, 13);
            this.label73.TabIndex = 19;
            this.label73.Text = "CST:";
            // 
            // tabPage19
            // 
            this.tabPage19.Controls.Add(this.label80);
            this.tabPage19.Controls.Add(this.txtNFeInfoAdd);
            this.tabPage19.Location = new System.Drawing.Point(4, 22);
            this.tabPage19.Name = "tabPage19";
            this.tabPage19.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage19.Size = new System.Drawing.Size(986, 297);
            this.tabPage19.TabIndex = 4;
            this.tabPage19.Text = "Informações Adicionais";
            this.tabPage19.UseVisualStyleBackColor = true;
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(668, 29);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(144, 52);
            this.label80.TabIndex = 30;
            this.label80.Text = "ALQSN - Aliquota Crédito SN\r\nVVV - Valor * Aliquota\r\nPPP - Pedido\r\nRZ - Razão Soc" +
    "ial";
            // 
            // txtNFeInfoAdd
            // 
            this.txtNFeInfoAdd.BackColor = System.Drawing.Color.White;
            this.txtNFeInfoAdd.Cor = true;
            this.txtNFeInfoAdd.DecimalConverte = false;
            this.txtNFeInfoAdd.DecimalFormat = null;
            this.txtNFeInfoAdd.Location = new System.Drawing.Point(30, 26);
            this.txtNFeInfoAdd.Multiline = true;
            this.txtNFeInfoAdd.Name = "txtNFeInfoAdd";
            this.txtNFeInfoAdd.Size = new System.Drawing.Size(632, 118);
            this.txtNFeInfoAdd.TabIndex = 29;
            this.txtNFeInfoAdd.TabSend = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.lblClassTrib);
        }
    }
}
