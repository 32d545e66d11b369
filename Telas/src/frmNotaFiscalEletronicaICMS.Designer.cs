namespace Telas
{
    partial class frmNotaFiscalEletronicaICMS
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtVBC = new CustomControls.TextBoxCustom();
            this.lblVBC = new System.Windows.Forms.Label();
            this.txtPICMS = new CustomControls.TextBoxCustom();
            this.label1 = new System.Windows.Forms.Label();
            this.txtVICMS = new CustomControls.TextBoxCustom();
            this.label2 = new System.Windows.Forms.Label();
            this.gbNormal = new System.Windows.Forms.GroupBox();
            this.ckbNormal = new System.Windows.Forms.CheckBox();
            this.lblPRedBC = new System.Windows.Forms.Label();
            this.txtPRedBC = new CustomControls.TextBoxCustom();
            this.gbST = new System.Windows.Forms.GroupBox();
            this.txtPMVA = new CustomControls.TextBoxCustom();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtVICMSST = new CustomControls.TextBoxCustom();
            this.txtVBCST = new CustomControls.TextBoxCustom();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPICMSST = new CustomControls.TextBoxCustom();
            this.gbSN = new System.Windows.Forms.GroupBox();
            this.txtVCredICMSSN = new CustomControls.TextBoxCustom();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtPCredSN = new CustomControls.TextBoxCustom();
            this.gbDif = new System.Windows.Forms.GroupBox();
            this.txtVICMSDif = new CustomControls.TextBoxCustom();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtPDif = new CustomControls.TextBoxCustom();
            this.gbSTRet = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtVBCSTRet = new CustomControls.TextBoxCustom();
            this.txtVICMSSTRet = new CustomControls.TextBoxCustom();
            this.label11 = new System.Windows.Forms.Label();
            this.gbDeso = new System.Windows.Forms.GroupBox();
            this.txtMotDesICMS = new CustomControls.TextBoxCustom();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtVICMSDeson = new CustomControls.TextBoxCustom();
            this.cbIcmsCST = new CustomControls.ComboBoxCustom();
            this.label16 = new System.Windows.Forms.Label();
            this.ckbAutomatico = new System.Windows.Forms.CheckBox();
            this.gbPartilha = new System.Windows.Forms.GroupBox();
            this.txtPICMSInterPart = new CustomControls.TextBoxCustom();
            this.label23 = new System.Windows.Forms.Label();
            this.txtVFCPUFDest = new CustomControls.TextBoxCustom();
            this.label21 = new System.Windows.Forms.Label();
            this.txtPFCPUFDest = new CustomControls.TextBoxCustom();
            this.label22 = new System.Windows.Forms.Label();
            this.txtVICMSUFRemet = new CustomControls.TextBoxCustom();
            this.label20 = new System.Windows.Forms.Label();
            this.txtVICMSUFDest = new CustomControls.TextBoxCustom();
            this.label15 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtPICMSInter = new CustomControls.TextBoxCustom();
            this.txtVBCUFDest = new CustomControls.TextBoxCustom();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtPICMSUFDest = new CustomControls.TextBoxCustom();
            this.lblVBCFCP = new System.Windows.Forms.Label();
            this.txtVFCP = new CustomControls.TextBoxCustom();
            this.txtVBCFCP = new CustomControls.TextBoxCustom();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.txtPFCP = new CustomControls.TextBoxCustom();
            this.gbFCP = new System.Windows.Forms.GroupBox();
            this.gbFCPST = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.txtPFCPST = new CustomControls.TextBoxCustom();
            this.label28 = new System.Windows.Forms.Label();
            this.txtVFCPST = new CustomControls.TextBoxCustom();
            this.label29 = new System.Windows.Forms.Label();
            this.txtVBCFCPST = new CustomControls.TextBoxCustom();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabICMS = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label30 = new System.Windows.Forms.Label();
            this.txtVIPIDevol = new CustomControls.TextBoxCustom();
            this.label24 = new System.Windows.Forms.Label();
            this.txtVBCOutros = new CustomControls.TextBoxCustom();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.txtPedidoCompraItem = new CustomControls.TextBoxCustom();
            this.label59 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.txtPedidoCompra = new CustomControls.TextBoxCustom();
            this.txtPST = new CustomControls.TextBoxCustom();
            this.label31 = new System.Windows.Forms.Label();
            this.txtVICMSSubstituto = new CustomControls.TextBoxCustom();
            this.label32 = new System.Windows.Forms.Label();
            this.gbNormal.SuspendLayout();
            this.gbST.SuspendLayout();
            this.gbSN.SuspendLayout();
            this.gbDif.SuspendLayout();
            this.gbSTRet.SuspendLayout();
            this.gbDeso.SuspendLayout();
            this.gbPartilha.SuspendLayout();
            this.gbFCP.SuspendLayout();
            this.gbFCPST.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabICMS.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtVBC
            // 
            this.txtVBC.Cor = true;
            this.txtVBC.DecimalConverte = false;
            this.txtVBC.DecimalFormat = null;
            this.txtVBC.Location = new System.Drawing.Point(105, 35);
            this.txtVBC.Name = "txtVBC";
            this.txtVBC.Size = new System.Drawing.Size(116, 20);
            this.txtVBC.TabIndex = 1;
            this.txtVBC.TabSend = true;
            this.txtVBC.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // lblVBC
            // 
            this.lblVBC.AutoSize = true;
            this.lblVBC.Location = new System.Drawing.Point(12, 38);
            this.lblVBC.Name = "lblVBC";
            this.lblVBC.Size = new System.Drawing.Size(87, 13);
            this.lblVBC.TabIndex = 59;
            this.lblVBC.Text = "Base de Cálculo:";
            // 
            // txtPICMS
            // 
            this.txtPICMS.Cor = true;
            this.txtPICMS.DecimalConverte = false;
            this.txtPICMS.DecimalFormat = null;
            this.txtPICMS.Location = new System.Drawing.Point(105, 73);
            this.txtPICMS.Name = "txtPICMS";
            this.txtPICMS.Size = new System.Drawing.Size(116, 20);
            this.txtPICMS.TabIndex = 2;
            this.txtPICMS.TabSend = true;
            this.txtPICMS.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 61;
            this.label1.Text = "Aliquota:";
            // 
            // txtVICMS
            // 
            this.txtVICMS.Cor = true;
            this.txtVICMS.DecimalConverte = false;
            this.txtVICMS.DecimalFormat = null;
            this.txtVICMS.Location = new System.Drawing.Point(105, 111);
            this.txtVICMS.Name = "txtVICMS";
            this.txtVICMS.Size = new System.Drawing.Size(116, 20);
            this.txtVICMS.TabIndex = 3;
            this.txtVICMS.TabSend = true;
            this.txtVICMS.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(65, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 63;
            this.label2.Text = "Valor:";
            // 
            // gbNormal
            // 
            this.gbNormal.Controls.Add(this.ckbNormal);
            this.gbNormal.Controls.Add(this.lblVBC);
            this.gbNormal.Controls.Add(this.txtVICMS);
            this.gbNormal.Controls.Add(this.txtVBC);
            this.gbNormal.Controls.Add(this.label2);
            this.gbNormal.Controls.Add(this.label1);
            this.gbNormal.Controls.Add(this.txtPICMS);
            this.gbNormal.Location = new System.Drawing.Point(9, 85);
            this.gbNormal.Name = "gbNormal";
            this.gbNormal.Size = new System.Drawing.Size(246, 149);
            this.gbNormal.TabIndex = 0;
            this.gbNormal.TabStop = false;
            // 
            // ckbNormal
            // 
            this.ckbNormal.AutoSize = true;
            this.ckbNormal.Location = new System.Drawing.Point(6, 0);
            this.ckbNormal.Name = "ckbNormal";
            this.ckbNormal.Size = new System.Drawing.Size(131, 17);
            this.ckbNormal.TabIndex = 111;
            this.ckbNormal.Text = "Destaca ICMS Normal";
            this.ckbNormal.UseVisualStyleBackColor = true;
            this.ckbNormal.CheckedChanged += new System.EventHandler(this.ckbNormal_CheckedChanged);
            // 
            // lblPRedBC
            // 
            this.lblPRedBC.AutoSize = true;
            this.lblPRedBC.Location = new System.Drawing.Point(35, 54);
            this.lblPRedBC.Name = "lblPRedBC";
            this.lblPRedBC.Size = new System.Drawing.Size(82, 13);
            this.lblPRedBC.TabIndex = 113;
            this.lblPRedBC.Text = "% Redução BC:";
            // 
            // txtPRedBC
            // 
            this.txtPRedBC.BackColor = System.Drawing.Color.White;
            this.txtPRedBC.Cor = true;
            this.txtPRedBC.DecimalConverte = false;
            this.txtPRedBC.DecimalFormat = null;
            this.txtPRedBC.Location = new System.Drawing.Point(123, 51);
            this.txtPRedBC.Name = "txtPRedBC";
            this.txtPRedBC.Size = new System.Drawing.Size(116, 20);
            this.txtPRedBC.TabIndex = 0;
            this.txtPRedBC.TabSend = true;
            this.txtPRedBC.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // gbST
            // 
            this.gbST.Controls.Add(this.txtPMVA);
            this.gbST.Controls.Add(this.label6);
            this.gbST.Controls.Add(this.label3);
            this.gbST.Controls.Add(this.txtVICMSST);
            this.gbST.Controls.Add(this.txtVBCST);
            this.gbST.Controls.Add(this.label4);
            this.gbST.Controls.Add(this.label5);
            this.gbST.Controls.Add(this.txtPICMSST);
            this.gbST.Location = new System.Drawing.Point(261, 51);
            this.gbST.Name = "gbST";
            this.gbST.Size = new System.Drawing.Size(239, 183);
            this.gbST.TabIndex = 1;
            this.gbST.TabStop = false;
            this.gbST.Text = "ICMS ST";
            // 
            // txtPMVA
            // 
            this.txtPMVA.Cor = true;
            this.txtPMVA.DecimalConverte = false;
            this.txtPMVA.DecimalFormat = null;
            this.txtPMVA.Location = new System.Drawing.Point(104, 31);
            this.txtPMVA.Name = "txtPMVA";
            this.txtPMVA.Size = new System.Drawing.Size(116, 20);
            this.txtPMVA.TabIndex = 0;
            this.txtPMVA.TabSend = true;
            this.txtPMVA.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(65, 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 65;
            this.label6.Text = "MVA:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 59;
            this.label3.Text = "Base de Cálculo:";
            // 
            // txtVICMSST
            // 
            this.txtVICMSST.Cor = true;
            this.txtVICMSST.DecimalConverte = false;
            this.txtVICMSST.DecimalFormat = null;
            this.txtVICMSST.Location = new System.Drawing.Point(104, 145);
            this.txtVICMSST.Name = "txtVICMSST";
            this.txtVICMSST.Size = new System.Drawing.Size(116, 20);
            this.txtVICMSST.TabIndex = 3;
            this.txtVICMSST.TabSend = true;
            this.txtVICMSST.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // txtVBCST
            // 
            this.txtVBCST.Cor = true;
            this.txtVBCST.DecimalConverte = false;
            this.txtVBCST.DecimalFormat = null;
            this.txtVBCST.Location = new System.Drawing.Point(104, 69);
            this.txtVBCST.Name = "txtVBCST";
            this.txtVBCST.Size = new System.Drawing.Size(116, 20);
            this.txtVBCST.TabIndex = 1;
            this.txtVBCST.TabSend = true;
            this.txtVBCST.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(64, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 63;
            this.label4.Text = "Valor:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(50, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 61;
            this.label5.Text = "Aliquota:";
            // 
            // txtPICMSST
            // 
            this.txtPICMSST.Cor = true;
            this.txtPICMSST.DecimalConverte = false;
            this.txtPICMSST.DecimalFormat = null;
            this.txtPICMSST.Location = new System.Drawing.Point(104, 107);
            this.txtPICMSST.Name = "txtPICMSST";
            this.txtPICMSST.Size = new System.Drawing.Size(116, 20);
            this.txtPICMSST.TabIndex = 2;
            this.txtPICMSST.TabSend = true;
            this.txtPICMSST.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // gbSN
            // 
            this.gbSN.Controls.Add(this.txtVCredICMSSN);
            this.gbSN.Controls.Add(this.label8);
            this.gbSN.Controls.Add(this.label9);
            this.gbSN.Controls.Add(this.txtPCredSN);
            this.gbSN.Location = new System.Drawing.Point(9, 395);
            this.gbSN.Name = "gbSN";
            this.gbSN.Size = new System.Drawing.Size(246, 107);
            this.gbSN.TabIndex = 2;
            this.gbSN.TabStop = false;
            this.gbSN.Text = "Credito Simples Nacional";
            // 
            // txtVCredICMSSN
            // 
            this.txtVCredICMSSN.Cor = true;
            this.txtVCredICMSSN.DecimalConverte = false;
            this.txtVCredICMSSN.DecimalFormat = null;
            this.txtVCredICMSSN.Location = new System.Drawing.Point(105, 69);
            this.txtVCredICMSSN.Name = "txtVCredICMSSN";
            this.txtVCredICMSSN.Size = new System.Drawing.Size(116, 20);
            this.txtVCredICMSSN.TabIndex = 1;
            this.txtVCredICMSSN.TabSend = true;
            this.txtVCredICMSSN.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(65, 72);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(34, 13);
            this.label8.TabIndex = 63;
            this.label8.Text = "Valor:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(51, 34);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 13);
            this.label9.TabIndex = 61;
            this.label9.Text = "Aliquota:";
            // 
            // txtPCredSN
            // 
            this.txtPCredSN.Cor = true;
            this.txtPCredSN.DecimalConverte = false;
            this.txtPCredSN.DecimalFormat = null;
            this.txtPCredSN.Location = new System.Drawing.Point(105, 31);
            this.txtPCredSN.Name = "txtPCredSN";
            this.txtPCredSN.Size = new System.Drawing.Size(116, 20);
            this.txtPCredSN.TabIndex = 0;
            this.txtPCredSN.TabSend = true;
            this.txtPCredSN.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // gbDif
            // 
            this.gbDif.Controls.Add(this.txtVICMSDif);
            this.gbDif.Controls.Add(this.label7);
            this.gbDif.Controls.Add(this.label10);
            this.gbDif.Controls.Add(this.txtPDif);
            this.gbDif.Location = new System.Drawing.Point(261, 398);
            this.gbDif.Name = "gbDif";
            this.gbDif.Size = new System.Drawing.Size(239, 104);
            this.gbDif.TabIndex = 3;
            this.gbDif.TabStop = false;
            this.gbDif.Text = "IMCS Diferenciado";
            this.gbDif.Visible = false;
            // 
            // txtVICMSDif
            // 
            this.txtVICMSDif.Cor = true;
            this.txtVICMSDif.DecimalConverte = false;
            this.txtVICMSDif.DecimalFormat = null;
            this.txtVICMSDif.Location = new System.Drawing.Point(105, 70);
            this.txtVICMSDif.Name = "txtVICMSDif";
            this.txtVICMSDif.Size = new System.Drawing.Size(116, 20);
            this.txtVICMSDif.TabIndex = 2;
            this.txtVICMSDif.TabSend = true;
            this.txtVICMSDif.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(65, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 63;
            this.label7.Text = "Valor:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(51, 37);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 13);
            this.label10.TabIndex = 61;
            this.label10.Text = "Aliquota:";
            // 
            // txtPDif
            // 
            this.txtPDif.Cor = true;
            this.txtPDif.DecimalConverte = false;
            this.txtPDif.DecimalFormat = null;
            this.txtPDif.Location = new System.Drawing.Point(105, 34);
            this.txtPDif.Name = "txtPDif";
            this.txtPDif.Size = new System.Drawing.Size(116, 20);
            this.txtPDif.TabIndex = 1;
            this.txtPDif.TabSend = true;
            this.txtPDif.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // gbSTRet
            // 
            this.gbSTRet.Controls.Add(this.txtVICMSSubstituto);
            this.gbSTRet.Controls.Add(this.label32);
            this.gbSTRet.Controls.Add(this.txtPST);
            this.gbSTRet.Controls.Add(this.label31);
            this.gbSTRet.Controls.Add(this.label12);
            this.gbSTRet.Controls.Add(this.txtVBCSTRet);
            this.gbSTRet.Controls.Add(this.txtVICMSSTRet);
            this.gbSTRet.Controls.Add(this.label11);
            this.gbSTRet.Location = new System.Drawing.Point(506, 240);
            this.gbSTRet.Name = "gbSTRet";
            this.gbSTRet.Size = new System.Drawing.Size(246, 172);
            this.gbSTRet.TabIndex = 4;
            this.gbSTRet.TabStop = false;
            this.gbSTRet.Text = "ICMS ST Retido";
            this.gbSTRet.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 33);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 13);
            this.label12.TabIndex = 65;
            this.label12.Text = "Base de Cálculo:";
            // 
            // txtVBCSTRet
            // 
            this.txtVBCSTRet.Cor = true;
            this.txtVBCSTRet.DecimalConverte = false;
            this.txtVBCSTRet.DecimalFormat = null;
            this.txtVBCSTRet.Location = new System.Drawing.Point(104, 30);
            this.txtVBCSTRet.Name = "txtVBCSTRet";
            this.txtVBCSTRet.Size = new System.Drawing.Size(116, 20);
            this.txtVBCSTRet.TabIndex = 0;
            this.txtVBCSTRet.TabSend = true;
            this.txtVBCSTRet.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // txtVICMSSTRet
            // 
            this.txtVICMSSTRet.Cor = true;
            this.txtVICMSSTRet.DecimalConverte = false;
            this.txtVICMSSTRet.DecimalFormat = null;
            this.txtVICMSSTRet.Location = new System.Drawing.Point(104, 138);
            this.txtVICMSSTRet.Name = "txtVICMSSTRet";
            this.txtVICMSSTRet.Size = new System.Drawing.Size(116, 20);
            this.txtVICMSSTRet.TabIndex = 3;
            this.txtVICMSSTRet.TabSend = true;
            this.txtVICMSSTRet.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 141);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(87, 13);
            this.label11.TabIndex = 63;
            this.label11.Text = "ICMS ST Retido:";
            // 
            // gbDeso
            // 
            this.gbDeso.Controls.Add(this.txtMotDesICMS);
            this.gbDeso.Controls.Add(this.label13);
            this.gbDeso.Controls.Add(this.label14);
            this.gbDeso.Controls.Add(this.txtVICMSDeson);
            this.gbDeso.Location = new System.Drawing.Point(773, 398);
            this.gbDeso.Name = "gbDeso";
            this.gbDeso.Size = new System.Drawing.Size(208, 104);
            this.gbDeso.TabIndex = 5;
            this.gbDeso.TabStop = false;
            this.gbDeso.Text = "ICMS Desoneração";
            this.gbDeso.Visible = false;
            // 
            // txtMotDesICMS
            // 
            this.txtMotDesICMS.Cor = true;
            this.txtMotDesICMS.DecimalConverte = false;
            this.txtMotDesICMS.DecimalFormat = null;
            this.txtMotDesICMS.Location = new System.Drawing.Point(69, 64);
            this.txtMotDesICMS.Name = "txtMotDesICMS";
            this.txtMotDesICMS.Size = new System.Drawing.Size(116, 20);
            this.txtMotDesICMS.TabIndex = 1;
            this.txtMotDesICMS.TabSend = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(21, 67);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(42, 13);
            this.label13.TabIndex = 63;
            this.label13.Text = "Motivo:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(29, 31);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(34, 13);
            this.label14.TabIndex = 61;
            this.label14.Text = "Valor:";
            // 
            // txtVICMSDeson
            // 
            this.txtVICMSDeson.Cor = true;
            this.txtVICMSDeson.DecimalConverte = false;
            this.txtVICMSDeson.DecimalFormat = null;
            this.txtVICMSDeson.Location = new System.Drawing.Point(69, 28);
            this.txtVICMSDeson.Name = "txtVICMSDeson";
            this.txtVICMSDeson.Size = new System.Drawing.Size(116, 20);
            this.txtVICMSDeson.TabIndex = 0;
            this.txtVICMSDeson.TabSend = true;
            this.txtVICMSDeson.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // cbIcmsCST
            // 
            this.cbIcmsCST.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbIcmsCST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIcmsCST.FormattingEnabled = true;
            this.cbIcmsCST.ItemsFromFile = false;
            this.cbIcmsCST.Location = new System.Drawing.Point(43, 11);
            this.cbIcmsCST.Name = "cbIcmsCST";
            this.cbIcmsCST.Size = new System.Drawing.Size(699, 21);
            this.cbIcmsCST.TabIndex = 108;
            this.cbIcmsCST.SelectedIndexChanged += new System.EventHandler(this.cbIcmsCST_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 14);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(31, 13);
            this.label16.TabIndex = 109;
            this.label16.Text = "CST:";
            // 
            // ckbAutomatico
            // 
            this.ckbAutomatico.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbAutomatico.AutoSize = true;
            this.ckbAutomatico.Location = new System.Drawing.Point(761, 15);
            this.ckbAutomatico.Name = "ckbAutomatico";
            this.ckbAutomatico.Size = new System.Drawing.Size(79, 17);
            this.ckbAutomatico.TabIndex = 110;
            this.ckbAutomatico.Text = "Automático";
            this.ckbAutomatico.UseVisualStyleBackColor = true;
            this.ckbAutomatico.CheckedChanged += new System.EventHandler(this.ckbAutomatico_CheckedChanged);
            this.ckbAutomatico.Click += new System.EventHandler(this.ckbAutomatico_Click);
            // 
            // gbPartilha
            // 
            this.gbPartilha.Controls.Add(this.txtPICMSInterPart);
            this.gbPartilha.Controls.Add(this.label23);
            this.gbPartilha.Controls.Add(this.txtVFCPUFDest);
            this.gbPartilha.Controls.Add(this.label21);
            this.gbPartilha.Controls.Add(this.txtPFCPUFDest);
            this.gbPartilha.Controls.Add(this.label22);
            this.gbPartilha.Controls.Add(this.txtVICMSUFRemet);
            this.gbPartilha.Controls.Add(this.label20);
            this.gbPartilha.Controls.Add(this.txtVICMSUFDest);
            this.gbPartilha.Controls.Add(this.label15);
            this.gbPartilha.Controls.Add(this.label17);
            this.gbPartilha.Controls.Add(this.txtPICMSInter);
            this.gbPartilha.Controls.Add(this.txtVBCUFDest);
            this.gbPartilha.Controls.Add(this.label18);
            this.gbPartilha.Controls.Add(this.label19);
            this.gbPartilha.Controls.Add(this.txtPICMSUFDest);
            this.gbPartilha.Location = new System.Drawing.Point(506, 51);
            this.gbPartilha.Name = "gbPartilha";
            this.gbPartilha.Size = new System.Drawing.Size(489, 183);
            this.gbPartilha.TabIndex = 66;
            this.gbPartilha.TabStop = false;
            this.gbPartilha.Text = "Partilha";
            // 
            // txtPICMSInterPart
            // 
            this.txtPICMSInterPart.Cor = true;
            this.txtPICMSInterPart.DecimalConverte = false;
            this.txtPICMSInterPart.DecimalFormat = null;
            this.txtPICMSInterPart.Location = new System.Drawing.Point(343, 31);
            this.txtPICMSInterPart.Name = "txtPICMSInterPart";
            this.txtPICMSInterPart.Size = new System.Drawing.Size(116, 20);
            this.txtPICMSInterPart.TabIndex = 4;
            this.txtPICMSInterPart.TabSend = true;
            this.txtPICMSInterPart.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(251, 34);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(86, 13);
            this.label23.TabIndex = 73;
            this.label23.Text = "Aliquota Partilha:";
            // 
            // txtVFCPUFDest
            // 
            this.txtVFCPUFDest.Cor = true;
            this.txtVFCPUFDest.DecimalConverte = false;
            this.txtVFCPUFDest.DecimalFormat = null;
            this.txtVFCPUFDest.Location = new System.Drawing.Point(343, 69);
            this.txtVFCPUFDest.Name = "txtVFCPUFDest";
            this.txtVFCPUFDest.Size = new System.Drawing.Size(116, 20);
            this.txtVFCPUFDest.TabIndex = 5;
            this.txtVFCPUFDest.TabSend = true;
            this.txtVFCPUFDest.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(280, 72);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(57, 13);
            this.label21.TabIndex = 71;
            this.label21.Text = "Valor FCP:";
            // 
            // txtPFCPUFDest
            // 
            this.txtPFCPUFDest.Cor = true;
            this.txtPFCPUFDest.DecimalConverte = false;
            this.txtPFCPUFDest.DecimalFormat = null;
            this.txtPFCPUFDest.Location = new System.Drawing.Point(105, 69);
            this.txtPFCPUFDest.Name = "txtPFCPUFDest";
            this.txtPFCPUFDest.Size = new System.Drawing.Size(116, 20);
            this.txtPFCPUFDest.TabIndex = 1;
            this.txtPFCPUFDest.TabSend = true;
            this.txtPFCPUFDest.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(28, 72);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(71, 13);
            this.label22.TabIndex = 69;
            this.label22.Text = "Aliquota FCP:";
            // 
            // txtVICMSUFRemet
            // 
            this.txtVICMSUFRemet.Cor = true;
            this.txtVICMSUFRemet.DecimalConverte = false;
            this.txtVICMSUFRemet.DecimalFormat = null;
            this.txtVICMSUFRemet.Location = new System.Drawing.Point(343, 145);
            this.txtVICMSUFRemet.Name = "txtVICMSUFRemet";
            this.txtVICMSUFRemet.Size = new System.Drawing.Size(116, 20);
            this.txtVICMSUFRemet.TabIndex = 7;
            this.txtVICMSUFRemet.TabSend = true;
            this.txtVICMSUFRemet.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(248, 148);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(89, 13);
            this.label20.TabIndex = 67;
            this.label20.Text = "Valor Remetente:";
            // 
            // txtVICMSUFDest
            // 
            this.txtVICMSUFDest.Cor = true;
            this.txtVICMSUFDest.DecimalConverte = false;
            this.txtVICMSUFDest.DecimalFormat = null;
            this.txtVICMSUFDest.Location = new System.Drawing.Point(343, 107);
            this.txtVICMSUFDest.Name = "txtVICMSUFDest";
            this.txtVICMSUFDest.Size = new System.Drawing.Size(116, 20);
            this.txtVICMSUFDest.TabIndex = 6;
            this.txtVICMSUFDest.TabSend = true;
            this.txtVICMSUFDest.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(244, 110);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(93, 13);
            this.label15.TabIndex = 65;
            this.label15.Text = "Valor Destinatário:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 34);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(87, 13);
            this.label17.TabIndex = 59;
            this.label17.Text = "Base de Cálculo:";
            // 
            // txtPICMSInter
            // 
            this.txtPICMSInter.Cor = true;
            this.txtPICMSInter.DecimalConverte = false;
            this.txtPICMSInter.DecimalFormat = null;
            this.txtPICMSInter.Enabled = false;
            this.txtPICMSInter.Location = new System.Drawing.Point(105, 107);
            this.txtPICMSInter.Name = "txtPICMSInter";
            this.txtPICMSInter.Size = new System.Drawing.Size(116, 20);
            this.txtPICMSInter.TabIndex = 2;
            this.txtPICMSInter.TabSend = true;
            this.txtPICMSInter.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // txtVBCUFDest
            // 
            this.txtVBCUFDest.Cor = true;
            this.txtVBCUFDest.DecimalConverte = false;
            this.txtVBCUFDest.DecimalFormat = null;
            this.txtVBCUFDest.Enabled = false;
            this.txtVBCUFDest.Location = new System.Drawing.Point(105, 31);
            this.txtVBCUFDest.Name = "txtVBCUFDest";
            this.txtVBCUFDest.Size = new System.Drawing.Size(116, 20);
            this.txtVBCUFDest.TabIndex = 0;
            this.txtVBCUFDest.TabSend = true;
            this.txtVBCUFDest.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(27, 110);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 13);
            this.label18.TabIndex = 63;
            this.label18.Text = "Aliquota Inter:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(12, 148);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(87, 13);
            this.label19.TabIndex = 61;
            this.label19.Text = "Aliquota Destino:";
            // 
            // txtPICMSUFDest
            // 
            this.txtPICMSUFDest.Cor = true;
            this.txtPICMSUFDest.DecimalConverte = false;
            this.txtPICMSUFDest.DecimalFormat = null;
            this.txtPICMSUFDest.Enabled = false;
            this.txtPICMSUFDest.Location = new System.Drawing.Point(105, 145);
            this.txtPICMSUFDest.Name = "txtPICMSUFDest";
            this.txtPICMSUFDest.Size = new System.Drawing.Size(116, 20);
            this.txtPICMSUFDest.TabIndex = 3;
            this.txtPICMSUFDest.TabSend = true;
            this.txtPICMSUFDest.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // lblVBCFCP
            // 
            this.lblVBCFCP.AutoSize = true;
            this.lblVBCFCP.Location = new System.Drawing.Point(52, 36);
            this.lblVBCFCP.Name = "lblVBCFCP";
            this.lblVBCFCP.Size = new System.Drawing.Size(47, 13);
            this.lblVBCFCP.TabIndex = 117;
            this.lblVBCFCP.Text = "BC FCP:";
            // 
            // txtVFCP
            // 
            this.txtVFCP.Cor = true;
            this.txtVFCP.DecimalConverte = false;
            this.txtVFCP.DecimalFormat = null;
            this.txtVFCP.Location = new System.Drawing.Point(105, 109);
            this.txtVFCP.Name = "txtVFCP";
            this.txtVFCP.Size = new System.Drawing.Size(116, 20);
            this.txtVFCP.TabIndex = 116;
            this.txtVFCP.TabSend = true;
            this.txtVFCP.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // txtVBCFCP
            // 
            this.txtVBCFCP.Cor = true;
            this.txtVBCFCP.DecimalConverte = false;
            this.txtVBCFCP.DecimalFormat = null;
            this.txtVBCFCP.Location = new System.Drawing.Point(105, 33);
            this.txtVBCFCP.Name = "txtVBCFCP";
            this.txtVBCFCP.Size = new System.Drawing.Size(116, 20);
            this.txtVBCFCP.TabIndex = 114;
            this.txtVBCFCP.TabSend = true;
            this.txtVBCFCP.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(42, 112);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(57, 13);
            this.label25.TabIndex = 119;
            this.label25.Text = "Valor FCP:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(28, 74);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(71, 13);
            this.label26.TabIndex = 118;
            this.label26.Text = "Aliquota FCP:";
            // 
            // txtPFCP
            // 
            this.txtPFCP.Cor = true;
            this.txtPFCP.DecimalConverte = false;
            this.txtPFCP.DecimalFormat = null;
            this.txtPFCP.Location = new System.Drawing.Point(105, 71);
            this.txtPFCP.Name = "txtPFCP";
            this.txtPFCP.Size = new System.Drawing.Size(116, 20);
            this.txtPFCP.TabIndex = 115;
            this.txtPFCP.TabSend = true;
            this.txtPFCP.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // gbFCP
            // 
            this.gbFCP.Controls.Add(this.lblVBCFCP);
            this.gbFCP.Controls.Add(this.txtPFCP);
            this.gbFCP.Controls.Add(this.label26);
            this.gbFCP.Controls.Add(this.txtVFCP);
            this.gbFCP.Controls.Add(this.label25);
            this.gbFCP.Controls.Add(this.txtVBCFCP);
            this.gbFCP.Location = new System.Drawing.Point(9, 240);
            this.gbFCP.Name = "gbFCP";
            this.gbFCP.Size = new System.Drawing.Size(246, 149);
            this.gbFCP.TabIndex = 66;
            this.gbFCP.TabStop = false;
            this.gbFCP.Text = "ICMS FCP";
            // 
            // gbFCPST
            // 
            this.gbFCPST.Controls.Add(this.label27);
            this.gbFCPST.Controls.Add(this.txtPFCPST);
            this.gbFCPST.Controls.Add(this.label28);
            this.gbFCPST.Controls.Add(this.txtVFCPST);
            this.gbFCPST.Controls.Add(this.label29);
            this.gbFCPST.Controls.Add(this.txtVBCFCPST);
            this.gbFCPST.Location = new System.Drawing.Point(261, 240);
            this.gbFCPST.Name = "gbFCPST";
            this.gbFCPST.Size = new System.Drawing.Size(239, 149);
            this.gbFCPST.TabIndex = 120;
            this.gbFCPST.TabStop = false;
            this.gbFCPST.Text = "ICMS ST FCP";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(35, 36);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(64, 13);
            this.label27.TabIndex = 117;
            this.label27.Text = "BC FCP ST:";
            // 
            // txtPFCPST
            // 
            this.txtPFCPST.Cor = true;
            this.txtPFCPST.DecimalConverte = false;
            this.txtPFCPST.DecimalFormat = null;
            this.txtPFCPST.Location = new System.Drawing.Point(105, 71);
            this.txtPFCPST.Name = "txtPFCPST";
            this.txtPFCPST.Size = new System.Drawing.Size(116, 20);
            this.txtPFCPST.TabIndex = 115;
            this.txtPFCPST.TabSend = true;
            this.txtPFCPST.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(11, 74);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(88, 13);
            this.label28.TabIndex = 118;
            this.label28.Text = "Aliquota FCP ST:";
            // 
            // txtVFCPST
            // 
            this.txtVFCPST.Cor = true;
            this.txtVFCPST.DecimalConverte = false;
            this.txtVFCPST.DecimalFormat = null;
            this.txtVFCPST.Location = new System.Drawing.Point(105, 109);
            this.txtVFCPST.Name = "txtVFCPST";
            this.txtVFCPST.Size = new System.Drawing.Size(116, 20);
            this.txtVFCPST.TabIndex = 116;
            this.txtVFCPST.TabSend = true;
            this.txtVFCPST.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(25, 112);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(74, 13);
            this.label29.TabIndex = 119;
            this.label29.Text = "Valor FCP ST:";
            // 
            // txtVBCFCPST
            // 
            this.txtVBCFCPST.Cor = true;
            this.txtVBCFCPST.DecimalConverte = false;
            this.txtVBCFCPST.DecimalFormat = null;
            this.txtVBCFCPST.Location = new System.Drawing.Point(105, 33);
            this.txtVBCFCPST.Name = "txtVBCFCPST";
            this.txtVBCFCPST.Size = new System.Drawing.Size(116, 20);
            this.txtVBCFCPST.TabIndex = 114;
            this.txtVBCFCPST.TabSend = true;
            this.txtVBCFCPST.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabICMS);
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(1008, 574);
            this.tabControl2.TabIndex = 121;
            this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
            // 
            // tabICMS
            // 
            this.tabICMS.Controls.Add(this.label16);
            this.tabICMS.Controls.Add(this.lblPRedBC);
            this.tabICMS.Controls.Add(this.txtPRedBC);
            this.tabICMS.Controls.Add(this.gbFCPST);
            this.tabICMS.Controls.Add(this.gbPartilha);
            this.tabICMS.Controls.Add(this.gbNormal);
            this.tabICMS.Controls.Add(this.gbFCP);
            this.tabICMS.Controls.Add(this.gbSN);
            this.tabICMS.Controls.Add(this.gbDif);
            this.tabICMS.Controls.Add(this.gbST);
            this.tabICMS.Controls.Add(this.gbDeso);
            this.tabICMS.Controls.Add(this.gbSTRet);
            this.tabICMS.Controls.Add(this.cbIcmsCST);
            this.tabICMS.Controls.Add(this.ckbAutomatico);
            this.tabICMS.Location = new System.Drawing.Point(4, 22);
            this.tabICMS.Name = "tabICMS";
            this.tabICMS.Padding = new System.Windows.Forms.Padding(3);
            this.tabICMS.Size = new System.Drawing.Size(1000, 548);
            this.tabICMS.TabIndex = 0;
            this.tabICMS.Text = "ICMS";
            this.tabICMS.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label30);
            this.tabPage4.Controls.Add(this.txtVIPIDevol);
            this.tabPage4.Controls.Add(this.label24);
            this.tabPage4.Controls.Add(this.txtVBCOutros);
            this.tabPage4.Controls.Add(this.groupBox10);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(995, 548);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Outros";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(83, 73);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(105, 13);
            this.label30.TabIndex = 117;
            this.label30.Text = "Valor IPI Devolução:";
            // 
            // txtVIPIDevol
            // 
            this.txtVIPIDevol.BackColor = System.Drawing.Color.White;
            this.txtVIPIDevol.Cor = true;
            this.txtVIPIDevol.DecimalConverte = false;
            this.txtVIPIDevol.DecimalFormat = null;
            this.txtVIPIDevol.Location = new System.Drawing.Point(194, 70);
            this.txtVIPIDevol.Name = "txtVIPIDevol";
            this.txtVIPIDevol.Size = new System.Drawing.Size(116, 20);
            this.txtVIPIDevol.TabIndex = 116;
            this.txtVIPIDevol.TabSend = true;
            this.txtVIPIDevol.TextChanged += new System.EventHandler(this.txtVIPIDevol_TextChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(19, 26);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(169, 13);
            this.label24.TabIndex = 115;
            this.label24.Text = "Base de Cálculo IPI/PIS/COFINS:";
            // 
            // txtVBCOutros
            // 
            this.txtVBCOutros.BackColor = System.Drawing.Color.White;
            this.txtVBCOutros.Cor = true;
            this.txtVBCOutros.DecimalConverte = false;
            this.txtVBCOutros.DecimalFormat = null;
            this.txtVBCOutros.Location = new System.Drawing.Point(194, 23);
            this.txtVBCOutros.Name = "txtVBCOutros";
            this.txtVBCOutros.Size = new System.Drawing.Size(116, 20);
            this.txtVBCOutros.TabIndex = 0;
            this.txtVBCOutros.TabSend = true;
            this.txtVBCOutros.Leave += new System.EventHandler(this.txt_Leave);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.txtPedidoCompraItem);
            this.groupBox10.Controls.Add(this.label59);
            this.groupBox10.Controls.Add(this.label60);
            this.groupBox10.Controls.Add(this.txtPedidoCompra);
            this.groupBox10.Location = new System.Drawing.Point(22, 119);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(288, 107);
            this.groupBox10.TabIndex = 1;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Pedido de compra";
            // 
            // txtPedidoCompraItem
            // 
            this.txtPedidoCompraItem.Cor = true;
            this.txtPedidoCompraItem.DecimalConverte = false;
            this.txtPedidoCompraItem.DecimalFormat = null;
            this.txtPedidoCompraItem.Location = new System.Drawing.Point(105, 69);
            this.txtPedidoCompraItem.Name = "txtPedidoCompraItem";
            this.txtPedidoCompraItem.Size = new System.Drawing.Size(161, 20);
            this.txtPedidoCompraItem.TabIndex = 1;
            this.txtPedidoCompraItem.TabSend = true;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(15, 72);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(84, 13);
            this.label59.TabIndex = 63;
            this.label59.Text = "Número do item:";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(17, 34);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(82, 13);
            this.label60.TabIndex = 61;
            this.label60.Text = "Número pedido:";
            // 
            // txtPedidoCompra
            // 
            this.txtPedidoCompra.Cor = true;
            this.txtPedidoCompra.DecimalConverte = false;
            this.txtPedidoCompra.DecimalFormat = null;
            this.txtPedidoCompra.Location = new System.Drawing.Point(105, 31);
            this.txtPedidoCompra.Name = "txtPedidoCompra";
            this.txtPedidoCompra.Size = new System.Drawing.Size(161, 20);
            this.txtPedidoCompra.TabIndex = 0;
            this.txtPedidoCompra.TabSend = true;
            // 
            // txtPST
            // 
            this.txtPST.Cor = true;
            this.txtPST.DecimalConverte = false;
            this.txtPST.DecimalFormat = null;
            this.txtPST.Location = new System.Drawing.Point(104, 67);
            this.txtPST.Name = "txtPST";
            this.txtPST.Size = new System.Drawing.Size(116, 20);
            this.txtPST.TabIndex = 1;
            this.txtPST.TabSend = true;
            this.txtPST.Leave += new System.EventHandler(this.txtPST_Leave);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(48, 70);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(50, 13);
            this.label31.TabIndex = 67;
            this.label31.Text = "Alíquota:";
            // 
            // txtVICMSSubstituto
            // 
            this.txtVICMSSubstituto.Cor = true;
            this.txtVICMSSubstituto.DecimalConverte = false;
            this.txtVICMSSubstituto.DecimalFormat = null;
            this.txtVICMSSubstituto.Location = new System.Drawing.Point(105, 104);
            this.txtVICMSSubstituto.Name = "txtVICMSSubstituto";
            this.txtVICMSSubstituto.Size = new System.Drawing.Size(116, 20);
            this.txtVICMSSubstituto.TabIndex = 2;
            this.txtVICMSSubstituto.TabSend = true;
            this.txtVICMSSubstituto.Leave += new System.EventHandler(this.txtVICMSSubstituto_Leave);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(14, 107);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(86, 13);
            this.label32.TabIndex = 69;
            this.label32.Text = "ICMS Substituto:";
            // 
            // frmNotaFiscalEletronicaICMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 574);
            this.Controls.Add(this.tabControl2);
            this.Name = "frmNotaFiscalEletronicaICMS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ICMS - Weltalor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNotaFiscalEletronicaICMS_FormClosed);
            this.Load += new System.EventHandler(this.frmNotaFiscalEletronicaICMS_Load);
            this.gbNormal.ResumeLayout(false);
            this.gbNormal.PerformLayout();
            this.gbST.ResumeLayout(false);
            this.gbST.PerformLayout();
            this.gbSN.ResumeLayout(false);
            this.gbSN.PerformLayout();
            this.gbDif.ResumeLayout(false);
            this.gbDif.PerformLayout();
            this.gbSTRet.ResumeLayout(false);
            this.gbSTRet.PerformLayout();
            this.gbDeso.ResumeLayout(false);
            this.gbDeso.PerformLayout();
            this.gbPartilha.ResumeLayout(false);
            this.gbPartilha.PerformLayout();
            this.gbFCP.ResumeLayout(false);
            this.gbFCP.PerformLayout();
            this.gbFCPST.ResumeLayout(false);
            this.gbFCPST.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabICMS.ResumeLayout(false);
            this.tabICMS.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CustomControls.TextBoxCustom txtVBC;
        private System.Windows.Forms.Label lblVBC;
        private CustomControls.TextBoxCustom txtPICMS;
        private System.Windows.Forms.Label label1;
        private CustomControls.TextBoxCustom txtVICMS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbNormal;
        private System.Windows.Forms.GroupBox gbST;
        private CustomControls.TextBoxCustom txtPMVA;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private CustomControls.TextBoxCustom txtVICMSST;
        private CustomControls.TextBoxCustom txtVBCST;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private CustomControls.TextBoxCustom txtPICMSST;
        private System.Windows.Forms.GroupBox gbSN;
        private CustomControls.TextBoxCustom txtVCredICMSSN;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private CustomControls.TextBoxCustom txtPCredSN;
        private System.Windows.Forms.GroupBox gbDif;
        private CustomControls.TextBoxCustom txtVICMSDif;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private CustomControls.TextBoxCustom txtPDif;
        private System.Windows.Forms.GroupBox gbSTRet;
        private System.Windows.Forms.Label label12;
        private CustomControls.TextBoxCustom txtVBCSTRet;
        private CustomControls.TextBoxCustom txtVICMSSTRet;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox gbDeso;
        private CustomControls.TextBoxCustom txtMotDesICMS;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private CustomControls.TextBoxCustom txtVICMSDeson;
        private CustomControls.ComboBoxCustom cbIcmsCST;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox ckbAutomatico;
        private System.Windows.Forms.CheckBox ckbNormal;
        private System.Windows.Forms.GroupBox gbPartilha;
        private CustomControls.TextBoxCustom txtVICMSUFRemet;
        private System.Windows.Forms.Label label20;
        private CustomControls.TextBoxCustom txtVICMSUFDest;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private CustomControls.TextBoxCustom txtPICMSInter;
        private CustomControls.TextBoxCustom txtVBCUFDest;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private CustomControls.TextBoxCustom txtPICMSUFDest;
        private CustomControls.TextBoxCustom txtVFCPUFDest;
        private System.Windows.Forms.Label label21;
        private CustomControls.TextBoxCustom txtPFCPUFDest;
        private System.Windows.Forms.Label label22;
        private CustomControls.TextBoxCustom txtPICMSInterPart;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label lblPRedBC;
        private CustomControls.TextBoxCustom txtPRedBC;
        private System.Windows.Forms.Label lblVBCFCP;
        private CustomControls.TextBoxCustom txtVFCP;
        private CustomControls.TextBoxCustom txtVBCFCP;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private CustomControls.TextBoxCustom txtPFCP;
        private System.Windows.Forms.GroupBox gbFCP;
        private System.Windows.Forms.GroupBox gbFCPST;
        private System.Windows.Forms.Label label27;
        private CustomControls.TextBoxCustom txtPFCPST;
        private System.Windows.Forms.Label label28;
        private CustomControls.TextBoxCustom txtVFCPST;
        private System.Windows.Forms.Label label29;
        private CustomControls.TextBoxCustom txtVBCFCPST;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabICMS;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox groupBox10;
        private CustomControls.TextBoxCustom txtPedidoCompraItem;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private CustomControls.TextBoxCustom txtPedidoCompra;
        private System.Windows.Forms.Label label24;
        private CustomControls.TextBoxCustom txtVBCOutros;
        private System.Windows.Forms.Label label30;
        private CustomControls.TextBoxCustom txtVIPIDevol;
        private CustomControls.TextBoxCustom txtVICMSSubstituto;
        private System.Windows.Forms.Label label32;
        private CustomControls.TextBoxCustom txtPST;
        private System.Windows.Forms.Label label31;
    }
}
