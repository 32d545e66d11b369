/*
 * Shows a borderless progress window for an NFe run. The constructors store the invoice data
 * arrays, and the Shown event starts the background worker. Each processing step is meant to
 * report through Proximo, which marks that step's picture box with a success or error icon and
 * sends the response text to the status box through ProgressChanged. When the worker ends,
 * RunWorkerCompleted appends a final line and turns the button into a Fechar button that closes
 * the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    public class frmGeraNFe : Form
    {
        private string[] ide;
        private string[] emit;
        private string[] dest;
        private string[] total;
        private string[] transp;
        private string[] cobr;
        private string[] infAdic;
        private string[,] prod;
        private string[] autXML;

        /// <summary>
        /// These fields are static, so they are shared by every instance and stay readable by
        /// callers after the form closes; Inicializar blanks all three on each construction.
        /// </summary>
        public static string chaveNFeI;
        public static string protocolo_recepcao;
        public static string protocolo_uso;

        public static bool NFeGeradaSucesso;

        /// <summary>
        /// Holds the three-digit status parsed from the start of a response in Proximo; as a field,
        /// the last parsed value persists between steps.
        /// </summary>
        private int codigo_resp;

        private IContainer components;
        private Label lblGeraNFe;
        private Label lblAssina;
        private Label lblValida;
        private Label lblNfeRecepcao;
        private Label lblNfeRetRecepcao;
        private Label lblNfeConsulta;
        private Label lblNfeDistribuicao;
        private Label lblDanfe;
        private Label lblEmail;
        private Button btnOpera;
        private ImageList imgList;
        private PictureBox pb1;
        private BackgroundWorker backgroundWorker;
        private PictureBox pb2;
        private PictureBox pb3;
        private PictureBox pb4;
        private PictureBox pb5;
        private PictureBox pb6;
        private PictureBox pb7;
        private PictureBox pb8;
        private PictureBox pb9;
        private PictureBox pb10;
        private Label lblGeraLote;
        private TextBox txtStatus;

        public frmGeraNFe(string[] ide, string[] emit, string[] dest, string[] total, string[] transp, string[] cobr, string[] infAdic, string[,] prod, string[] autXML)
        {
            Inicializar(ide, emit, dest, total, transp, cobr, infAdic, prod, autXML);
        }

        public frmGeraNFe(string[] ide, string[] emit, string[] dest, string[] total, string[] transp, string[] cobr, string[] infAdic, string[,] prod, string[] autXML, string chave, string p_recepcao)
        {
            // This call must run before the two assignments below, because Inicializar resets
            // chaveNFeI and protocolo_recepcao to empty.
            Inicializar(ide, emit, dest, total, transp, cobr, infAdic, prod, autXML);
            chaveNFeI = chave;
            protocolo_recepcao = p_recepcao;
        }

        private void Inicializar(string[] ide, string[] emit, string[] dest, string[] total, string[] transp, string[] cobr, string[] infAdic, string[,] prod, string[] autXML)
        {
            InitializeComponent();
            protocolo_uso = protocolo_recepcao = chaveNFeI = string.Empty;
            NFeGeradaSucesso = false;

            this.ide = ide;
            this.emit = emit;
            this.dest = dest;
            this.total = total;
            this.transp = transp;
            this.cobr = cobr;
            this.infAdic = infAdic;
            this.prod = prod;
            this.autXML = autXML;

            // ReportProgress throws InvalidOperationException unless progress reporting is
            // enabled, and Proximo's CancellationPending check needs cancellation support.
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
        }

        private void frmGeraNFe_Shown(object sender, EventArgs e)
        {
            // Starting the worker on Shown rather than in the constructor lets the window paint
            // before the work begins.
            backgroundWorker.RunWorkerAsync();
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Marks one step as done or failed. When aguardar &gt; 0, it first sleeps that many
        /// seconds, and resp must then begin with three digits, or Substring or Convert.ToInt32
        /// throws. For example, with aguardar 2 and "103 Lote recebido", it sleeps 2000 ms, 103
        /// falls in 100–104, and checking continues; "225 Rejeição" fails at once through Erro.
        /// </summary>
        private bool Proximo(object sender, DoWorkEventArgs e, string resp, PictureBox pb, int aguardar)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            if (aguardar > 0)
            {
                System.Threading.Thread.Sleep(aguardar * 1000);

                codigo_resp = Convert.ToInt32(resp.Substring(0, 3));
                if (codigo_resp < 100 || codigo_resp > 104)
                {
                    return Erro(e, resp, pb, worker);
                }

            }
            // Cancellation is checked after the sleep, so a cancel request made during the wait
            // takes effect only once the wait ends.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                pb.Image = imgList.Images["delete-icon.png"];
                worker.ReportProgress(0, "Cancelado pelo Usuário!");
                return false;
            }
            else if (resp.Contains("Erro") || resp.Contains("Falha") || resp.Contains("Rejeição") || resp.Contains("Rejeicao"))
            {
                // Contains is case-sensitive here, which is why both the accented and the
                // unaccented spelling of Rejeição are tested.
                return Erro(e, resp, pb, worker);
            }
            else
            {
                pb.Image = imgList.Images["success-icon.png"];
                worker.ReportProgress(0, resp);
                return true;
            }
        }

        private bool Erro(DoWorkEventArgs e, string resp, PictureBox pb, BackgroundWorker worker)
        {
            // pb10 sits beside the e-mail step, so a failure there shows the error icon but leaves
            // e.Cancel unset, and RunWorkerCompleted still prints the success line.
            if (pb.Name != "pb10")
            {
                e.Cancel = true;
            }

            pb.Image = imgList.Images["delete-icon.png"];
            worker.ReportProgress(0, resp);
            return false;
        }

        private void btnOpera_Click(object sender, EventArgs e)
        {
            // The button starts disabled with the text Cancelar; a click closes the form only
            // after RunWorkerCompleted renames it to Fechar.
            if (btnOpera.Text == "Fechar")
            {
                this.Close();
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // An exception escaping DoWork arrives in e.Error. A run cancelled through Proximo or
            // Erro gets no final line, so the last reported response is the visible outcome.
            if (e.Error != null)
            {
                txtStatus.Text += "\r\rErro: " + e.Error.Message;
            }
            else if (!e.Cancelled)
            {
                txtStatus.Text += "\r\rNota Fiscal Eletronica Gerada com Sucesso!";
            }

            btnOpera.Enabled = true;
            btnOpera.Text = "Fechar";
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string userState = e.UserState as string;

            if (!string.IsNullOrEmpty(userState))
            {
                // Inner blank lines are removed and one is appended, so "100 Autorizado\r\n\r\nOK"
                // is shown as "100 AutorizadoOK" followed by a blank line.
                txtStatus.Text += userState.Replace("\r\n\r\n", "") + "\r\n\r\n";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Proximo and Erro depend on the image keys success-icon.png and delete-icon.png and on
        /// the picture box name pb10, all of which are set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmGeraNFe));
            this.lblGeraNFe = new Label();
            this.lblAssina = new Label();
            this.lblValida = new Label();
            this.lblNfeRecepcao = new Label();
            this.lblNfeRetRecepcao = new Label();
            this.lblNfeConsulta = new Label();
            this.lblNfeDistribuicao = new Label();
            this.lblDanfe = new Label();
            this.lblEmail = new Label();
            this.btnOpera = new Button();
            this.imgList = new ImageList(this.components);
            this.pb1 = new PictureBox();
            this.backgroundWorker = new BackgroundWorker();
            this.pb2 = new PictureBox();
            this.pb3 = new PictureBox();
            this.pb4 = new PictureBox();
            this.pb5 = new PictureBox();
            this.pb6 = new PictureBox();
            this.pb7 = new PictureBox();
            this.pb8 = new PictureBox();
            this.pb9 = new PictureBox();
            this.pb10 = new PictureBox();
            this.lblGeraLote = new Label();
            this.txtStatus = new TextBox();
            ((ISupportInitialize)(this.pb1)).BeginInit();
            ((ISupportInitialize)(this.pb2)).BeginInit();
            ((ISupportInitialize)(this.pb3)).BeginInit();
            ((ISupportInitialize)(this.pb4)).BeginInit();
            ((ISupportInitialize)(this.pb5)).BeginInit();
            ((ISupportInitialize)(this.pb6)).BeginInit();
            ((ISupportInitialize)(this.pb7)).BeginInit();
            ((ISupportInitialize)(this.pb8)).BeginInit();
            ((ISupportInitialize)(this.pb9)).BeginInit();
            ((ISupportInitialize)(this.pb10)).BeginInit();
            this.SuspendLayout();
            // 
            // lblGeraNFe
            // 
            this.lblGeraNFe.AutoSize = true;
            this.lblGeraNFe.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblGeraNFe.Location = new Point(25, 40);
            this.lblGeraNFe.Name = "lblGeraNFe";
            this.lblGeraNFe.Size = new Size(84, 20);
            this.lblGeraNFe.TabIndex = 0;
            this.lblGeraNFe.Text = "Gerar NFe";
            // 
            // lblAssina
            // 
            this.lblAssina.AutoSize = true;
            this.lblAssina.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAssina.Location = new Point(25, 79);
            this.lblAssina.Name = "lblAssina";
            this.lblAssina.Size = new Size(156, 20);
            this.lblAssina.TabIndex = 1;
            this.lblAssina.Text = "Assinar Arquivo XML";
            // 
            // lblValida
            // 
            this.lblValida.AutoSize = true;
            this.lblValida.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblValida.Location = new Point(25, 118);
            this.lblValida.Name = "lblValida";
            this.lblValida.Size = new Size(152, 20);
            this.lblValida.TabIndex = 2;
            this.lblValida.Text = "Validar Arquivo XML";
            // 
            // lblNfeRecepcao
            // 
            this.lblNfeRecepcao.AutoSize = true;
            this.lblNfeRecepcao.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNfeRecepcao.Location = new Point(23, 196);
            this.lblNfeRecepcao.Name = "lblNfeRecepcao";
            this.lblNfeRecepcao.Size = new Size(128, 20);
            this.lblNfeRecepcao.TabIndex = 3;
            this.lblNfeRecepcao.Text = "NFe Autorização";
            // 
            // lblNfeRetRecepcao
            // 
            this.lblNfeRetRecepcao.AutoSize = true;
            this.lblNfeRetRecepcao.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNfeRetRecepcao.Location = new Point(23, 235);
            this.lblNfeRetRecepcao.Name = "lblNfeRetRecepcao";
            this.lblNfeRetRecepcao.Size = new Size(158, 20);
            this.lblNfeRetRecepcao.TabIndex = 4;
            this.lblNfeRetRecepcao.Text = "NFe Ret Autorização";
            // 
            // lblNfeConsulta
            // 
            this.lblNfeConsulta.AutoSize = true;
            this.lblNfeConsulta.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNfeConsulta.Location = new Point(23, 274);
            this.lblNfeConsulta.Name = "lblNfeConsulta";
            this.lblNfeConsulta.Size = new Size(106, 20);
            this.lblNfeConsulta.TabIndex = 5;
            this.lblNfeConsulta.Text = "NFe Consulta";
            // 
            // lblNfeDistribuicao
            // 
            this.lblNfeDistribuicao.AutoSize = true;
            this.lblNfeDistribuicao.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNfeDistribuicao.Location = new Point(23, 313);
            this.lblNfeDistribuicao.Name = "lblNfeDistribuicao";
            this.lblNfeDistribuicao.Size = new Size(126, 20);
            this.lblNfeDistribuicao.TabIndex = 6;
            this.lblNfeDistribuicao.Text = "NFe Distribuição";
            // 
            // lblDanfe
            // 
            this.lblDanfe.AutoSize = true;
            this.lblDanfe.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDanfe.Location = new Point(23, 352);
            this.lblDanfe.Name = "lblDanfe";
            this.lblDanfe.Size = new Size(98, 20);
            this.lblDanfe.TabIndex = 7;
            this.lblDanfe.Text = "NFe DANFE";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.Location = new Point(23, 391);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new Size(128, 20);
            this.lblEmail.TabIndex = 8;
            this.lblEmail.Text = "NFe Envia e-mail";
            // 
            // btnOpera
            // 
            this.btnOpera.Enabled = false;
            this.btnOpera.Location = new Point(656, 418);
            this.btnOpera.Name = "btnOpera";
            this.btnOpera.Size = new Size(111, 45);
            this.btnOpera.TabIndex = 9;
            this.btnOpera.Text = "Cancelar";
            this.btnOpera.UseVisualStyleBackColor = true;
            this.btnOpera.Click += new EventHandler(this.btnOpera_Click);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = Color.Transparent;
            this.imgList.Images.SetKeyName(0, "process-icon.png");
            this.imgList.Images.SetKeyName(1, "success-icon.png");
            this.imgList.Images.SetKeyName(2, "delete-icon.png");
            // 
            // pb1
            // 
            this.pb1.Location = new Point(187, 36);
            this.pb1.Name = "pb1";
            this.pb1.Size = new Size(24, 24);
            this.pb1.TabIndex = 10;
            this.pb1.TabStop = false;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // pb2
            // 
            this.pb2.Location = new Point(187, 75);
            this.pb2.Name = "pb2";
            this.pb2.Size = new Size(24, 24);
            this.pb2.TabIndex = 11;
            this.pb2.TabStop = false;
            // 
            // pb3
            // 
            this.pb3.Location = new Point(187, 114);
            this.pb3.Name = "pb3";
            this.pb3.Size = new Size(24, 24);
            this.pb3.TabIndex = 12;
            this.pb3.TabStop = false;
            // 
            // pb4
            // 
            this.pb4.Location = new Point(187, 153);
            this.pb4.Name = "pb4";
            this.pb4.Size = new Size(24, 24);
            this.pb4.TabIndex = 13;
            this.pb4.TabStop = false;
            // 
            // pb5
            // 
            this.pb5.Location = new Point(187, 192);
            this.pb5.Name = "pb5";
            this.pb5.Size = new Size(24, 24);
            this.pb5.TabIndex = 14;
            this.pb5.TabStop = false;
            // 
            // pb6
            // 
            this.pb6.Location = new Point(187, 231);
            this.pb6.Name = "pb6";
            this.pb6.Size = new Size(24, 24);
            this.pb6.TabIndex = 15;
            this.pb6.TabStop = false;
            // 
            // pb7
            // 
            this.pb7.Location = new Point(187, 270);
            this.pb7.Name = "pb7";
            this.pb7.Size = new Size(24, 24);
            this.pb7.TabIndex = 16;
            this.pb7.TabStop = false;
            // 
            // pb8
            // 
            this.pb8.Location = new Point(187, 309);
            this.pb8.Name = "pb8";
            this.pb8.Size = new Size(24, 24);
            this.pb8.TabIndex = 17;
            this.pb8.TabStop = false;
            // 
            // pb9
            // 
            this.pb9.Location = new Point(187, 348);
            this.pb9.Name = "pb9";
            this.pb9.Size = new Size(24, 24);
            this.pb9.TabIndex = 18;
            this.pb9.TabStop = false;
            // 
            // pb10
            // 
            this.pb10.Location = new Point(187, 387);
            this.pb10.Name = "pb10";
            this.pb10.Size = new Size(24, 24);
            this.pb10.TabIndex = 20;
            this.pb10.TabStop = false;
            // 
            // lblGeraLote
            // 
            this.lblGeraLote.AutoSize = true;
            this.lblGeraLote.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblGeraLote.Location = new Point(25, 157);
            this.lblGeraLote.Name = "lblGeraLote";
            this.lblGeraLote.Size = new Size(86, 20);
            this.lblGeraLote.TabIndex = 19;
            this.lblGeraLote.Text = "Gerar Lote";
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = Color.PaleGreen;
            this.txtStatus.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtStatus.Location = new Point(231, 36);
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new Size(536, 375);
            this.txtStatus.TabIndex = 22;
            // 
            // frmGeraNFe
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(779, 475);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.pb10);
            this.Controls.Add(this.lblGeraLote);
            this.Controls.Add(this.pb9);
            this.Controls.Add(this.pb8);
            this.Controls.Add(this.pb7);
            this.Controls.Add(this.pb6);
            this.Controls.Add(this.pb5);
            this.Controls.Add(this.pb4);
            this.Controls.Add(this.pb3);
            this.Controls.Add(this.pb2);
            this.Controls.Add(this.pb1);
            this.Controls.Add(this.btnOpera);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblDanfe);
            this.Controls.Add(this.lblNfeDistribuicao);
            this.Controls.Add(this.lblNfeConsulta);
            this.Controls.Add(this.lblNfeRetRecepcao);
            this.Controls.Add(this.lblNfeRecepcao);
            this.Controls.Add(this.lblValida);
            this.Controls.Add(this.lblAssina);
            this.Controls.Add(this.lblGeraNFe);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmGeraNFe";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Gerar NFe";
            this.Shown += new EventHandler(this.frmGeraNFe_Shown);
            ((ISupportInitialize)(this.pb1)).EndInit();
            ((ISupportInitialize)(this.pb2)).EndInit();
            ((ISupportInitialize)(this.pb3)).EndInit();
            ((ISupportInitialize)(this.pb4)).EndInit();
            ((ISupportInitialize)(this.pb5)).EndInit();
            ((ISupportInitialize)(this.pb6)).EndInit();
            ((ISupportInitialize)(this.pb7)).EndInit();
            ((ISupportInitialize)(this.pb8)).EndInit();
            ((ISupportInitialize)(this.pb9)).EndInit();
            ((ISupportInitialize)(this.pb10)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
