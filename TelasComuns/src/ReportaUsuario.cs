/*
 * Shows one shared borderless notice window at a time, used three ways: a modal message box that
 * returns the button pressed, a modeless top-most wait notice closed later by CloseWait, and a
 * progress window that runs a list of commands on a BackgroundWorker. Each public entry point
 * first replaces the static instance through createInstance, closing any visible previous one. It
 * then sets title, message, icon and buttons, and shows the form. During background work the
 * worker thread stores the current command in a field. The progress and completion handlers read
 * that field on the UI thread to update the text, swap the animated and static pictures and resize
 * the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Media;
using System.Windows.Forms;
using BLL;
using CustomControls;
using CTRL;

namespace TelasComuns
{
    public partial class ReportaUsuario : FormCustom
    {
        /// <summary>
        /// The single live instance; every public method works on whichever form createInstance put
        /// here last.
        /// </summary>
        private static ReportaUsuario objForm = null;
        /// <summary>
        /// True only while the form is a wait notice; CloseWait and OnActivated act only then.
        /// </summary>
        private bool showWait;
        /// <summary>
        /// Kept so ReportaUsuario_Shown can pick the sound once the form appears.
        /// </summary>
        private MessageBoxIcon icon;
        /// <summary>
        /// Slot for the next created button, counted from the right edge; setInicializa resets it
        /// to 1.
        /// </summary>
        private int index;
        /// <summary>
        /// Set by button_Click and returned by Show after ShowDialog ends; it stays
        /// DialogResult.None when the form closes another way, such as auto close.
        /// </summary>
        private DialogResult resposta;
        private List<ButtonPDV> objListBtn;
        private BackgroundWorker objBGW;
        /// <summary>
        /// Commands the worker runs in order. objCommand below holds the one running now; it is
        /// written on the worker thread and read by the progress and completion handlers.
        /// </summary>
        private List<iCommand> objCommands;
        private iCommand objCommand;

        #region CreateForm
        /// <summary>
        /// A new form is built on every call, so no state carries over between notices. A visible
        /// previous one is closed first, so a wait notice disappears when a message replaces it.
        /// </summary>
        private static void createInstance()
        {
            if (objForm == null)
            {
                objForm = new ReportaUsuario();
            }
            else
            {
                if (objForm.Visible)
                {
                    objForm.Close();
                }
                objForm = new ReportaUsuario();
            }
        }

        #endregion

        #region public functions

        public static void ShowWait(string titulo)
        {
            ShowWait(titulo, string.Empty);
        }

        /// <summary>
        /// Shown modeless, so the caller keeps running and must call CloseWait to remove it.
        /// </summary>
        public static void ShowWait(string titulo, string mensagem)
        {
            createInstance();
            objForm.setTituloMensagem(titulo, mensagem);
            objForm.setInicializaWait();
            objForm.Show();
        }

        public static DialogResult ShowAviso(string mensagem)
        {
            return ReportaUsuario.Show(string.Empty, mensagem, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static DialogResult ShowAviso(string titulo, string mensagem)
        {
            return ReportaUsuario.Show(titulo, mensagem, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Blocks in ShowDialog until a button or the auto close ends it. autoclose is in
        /// milliseconds, and 0 or less keeps the form open until a button is pressed. Example:
        /// autoclose 2000 closes the form after two seconds and returns DialogResult.None unless Ok
        /// was pressed first.
        /// </summary>
        public static DialogResult Show(string titulo, string mensagem, MessageBoxButtons buttons, MessageBoxIcon icon, int autoclose = 0)
        {
            createInstance();

            objForm.setTituloMensagem(titulo, mensagem);
            objForm.setInicializa(buttons, icon, true);
            objForm.setAutoClose(autoclose);
            objForm.ShowDialog();

            return objForm.resposta;
        }

        public static void ShowRunBackGroundWork(iCommand objCommand)
        {
            ReportaUsuario.ShowRunBackGroundWork(new List<iCommand>() { objCommand }, (RunWorkerCompletedEventHandler)null);
        }

        public static void ShowRunBackGroundWork(iCommand objCommand, RunWorkerCompletedEventHandler callback)
        {
            ReportaUsuario.ShowRunBackGroundWork(new List<iCommand>() { objCommand }, callback);
        }

        public static void ShowRunBackGroundWork(List<iCommand> objCommands)
        {
            ReportaUsuario.ShowRunBackGroundWork(objCommands, (RunWorkerCompletedEventHandler)null);
        }

        /// <summary>
        /// getBackgroundWorkStill is true when no worker is busy, and a new run starts only then.
        /// While one is busy, the running form is only brought forward and the commands passed here
        /// are not run. The callback is attached after the form's own completion handler, so it
        /// runs after that handler.
        /// </summary>
        public static void ShowRunBackGroundWork(List<iCommand> objCommands, RunWorkerCompletedEventHandler callback)
        {
            if ((objForm == null) || objForm.getBackgroundWorkStill())
            {
                createInstance();
                // Not top-most and with the Asterisk icon, so the first show plays the exclamation
                // sound. The Ok button created here stays hidden while a waiting command runs.
                objForm.setInicializa(MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                objForm.setBackGroundWork(objCommands, callback);
            }
        }

        /// <summary>
        /// Does nothing for a null exception or one with an empty message; otherwise shows
        /// util.ExceptionString of it modally with the Hand icon.
        /// </summary>
        public static void Show(Exception ex)
        {
            if (ex != null && !string.IsNullOrEmpty(ex.Message))
                ReportaUsuario.Show("Ooops...", util.ExceptionString(ex), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Does nothing unless the current instance is a visible wait notice, so a call after a
        /// message box has replaced the notice has no effect.
        /// </summary>
        public static void CloseWait()
        {
            if ((objForm != null) && (objForm.Visible) && (objForm.showWait))
                objForm.setCloseWait();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Private, so forms are only built through createInstance; the version label reads "v"
        /// plus the configured version, two spaces, "u" and the user code.
        /// </summary>
        private ReportaUsuario()
        {
            this.InitializeComponent();
            this.RoundedBorder();

            this.lblVersao.Text = "v" + Configuracao.versaoPallas + "  u" + Configuracao.usuarioCodigo;
        }

        /// <summary>
        /// async void, so Show goes on to ShowDialog at once. After the delay the await resumes on
        /// the UI thread and closes the form only if it is still shown, leaving resposta unchanged.
        /// </summary>
        private async void setAutoClose(Int32 autoclose)
        {
            if (autoclose <= 0)
                return;

            await Task.Delay(autoclose);
            if (this.Visible)
                this.Close();
        }

        /// <summary>
        /// Despite the name, returns true when a new run may start: there is no worker yet, or the
        /// last one finished. A busy worker gets ReportProgress(2), which matches neither branch in
        /// BGW_ProgressChanged and only recentres and shows the form.
        /// </summary>
        private bool getBackgroundWorkStill()
        {
            if ((this.objBGW != null) && (this.objBGW.IsBusy))
            {
                this.objBGW.ReportProgress(2);
                return false;
            }

            return true;
        }

        private void setBackGroundWork(List<iCommand> objCommands, RunWorkerCompletedEventHandler callback)
        {
            this.objCommands = objCommands;

            // A fresh worker for each run; its progress and completion events come back on the
            // thread that called RunWorkerAsync.
            this.objBGW = new BackgroundWorker();
            this.objBGW.DoWork += BGW_DoWork;
            this.objBGW.ProgressChanged += BGW_ProgressChanged;
            this.objBGW.RunWorkerCompleted += BGW_RunWorkerCompleted;
            if (callback != null)
                this.objBGW.RunWorkerCompleted += callback;
            // Must be set before RunWorkerAsync, since ReportProgress throws when it is false.
            this.objBGW.WorkerReportsProgress = true;
            this.objBGW.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls. It stores each command and signals 0
        /// before and 1 after its execute, so the UI thread shows the command's message and then
        /// its result. An exception from a command ends the loop and reaches BGW_RunWorkerCompleted
        /// as e.Error.
        /// </summary>
        private void BGW_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (iCommand objCommand in this.objCommands)
            {
                this.objCommand = objCommand;
                this.objBGW.ReportProgress(0);
                objCommand.set_iCommand_Execute();
                this.objBGW.ReportProgress(1);
            }
        }

        /// <summary>
        /// Stage 0 shows the command's message with the animated picture and hides the buttons if
        /// the command asks to wait; stage 1 shows its result with the static picture. The first
        /// event opens the form with ShowDialog, so later events are handled inside that modal
        /// loop.
        /// </summary>
        private void BGW_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                this.setTituloMensagem(string.Empty, objCommand.get_iCommand_Mensagem());
                this.setPictureBox(false);
                this.setWait(objCommand.get_iCommand_Wait());
            }
            else if (e.ProgressPercentage == 1)
            {
                this.setTituloMensagem(string.Empty, objCommand.get_iCommand_Resultado());
                this.setPictureBox(true);
            }

            this.CenterToScreen();
            if (!this.Visible)
                this.ShowDialog();
        }

        /// <summary>
        /// Success shows the last command's result with the image at index 1, and an error shows
        /// util.ExceptionString of it with the image at index 2. An empty message closes the form
        /// without showing anything more.
        /// </summary>
        private void BGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblTitulo.Text = string.Empty;
            if (e.Error == null)
            {
                this.lblMensagem.Text = objCommand.get_iCommand_Resultado();
                this.pbImage.Image = this.imageList1.Images[1];
            }
            else
            {
                this.lblMensagem.Text = util.ExceptionString(e.Error);
                this.pbImage.Image = this.imageList1.Images[2];
            }

            if (this.lblMensagem.Text == string.Empty)
            {
                this.Close();
                return;
            }

            this.ajustaTela();
            this.setPictureBox(true);
            this.setWait(false);

            this.CenterToScreen();
            if (!this.Visible)
                this.ShowDialog();
        }

        /// <summary>
        /// No buttons and the animated picture, so a wait notice offers nothing to click; top-most
        /// keeps it above other windows.
        /// </summary>
        private void setInicializaWait()
        {
            this.showWait = this.TopMost = true;
            this.setPictureBox(false);
            this.setClearButtons();
        }

        private void setCloseWait()
        {
            this.showWait = false;
            // Closed as Close closes a modeless form: Mono refuses Close while a modal form (the
            // kiosk's frmToten) is the active one.
            this.Dispose();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The wait notice takes no input: activated by the window manager under Mono, it gives
            // the keyboard back to the control of the form below (the scan box waiting for the code).
            if (this.showWait)
                Application.OpenForms.Cast<Form>().LastOrDefault(f => f != this && f.Visible)?.ActiveControl?.Focus();
        }

        /// <summary>
        /// Icons other than the four listed leave the picture box empty, since each call works on a
        /// new form. Button sets other than OK and YesNo throw.
        /// </summary>
        private void setInicializa(MessageBoxButtons buttons, MessageBoxIcon icon, bool topMost)
        {
            this.showWait = false;
            this.TopMost = topMost;
            this.icon = icon;

            this.setPictureBox(true);

            // Buttons are placed right to left, with index 1 at Width - 135 and index 2 at Width -
            // 270. For YesNo on a 504 wide form, Não sits at x 369 and Sim at x 234.
            this.index = 1;
            switch (icon)
            {
                case MessageBoxIcon.Question:
                    this.pbImage.Image = this.imageList1.Images[0];
                    break;
                case MessageBoxIcon.Asterisk:
                    this.pbImage.Image = this.imageList1.Images[1];
                    break;
                case MessageBoxIcon.Hand:
                    this.pbImage.Image = this.imageList1.Images[2];
                    break;
                case MessageBoxIcon.None:
                    this.pbImage.Image = this.imageList1.Images[3];
                    break;
            }

            this.setClearButtons();
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    this.button_Create(DialogResult.OK);
                    break;
                case MessageBoxButtons.YesNo:
                    this.button_Create(DialogResult.No);
                    this.button_Create(DialogResult.Yes);
                    break;
                default:
                    throw new Exception("Botão " + buttons.ToString() + " não suportado");
            }

        }

        /// <summary>
        /// Removes earlier buttons from the form and empties the list. On first use it only creates
        /// the list, which setWait and button_Create need.
        /// </summary>
        private void setClearButtons()
        {
            if (this.objListBtn == null)
                objListBtn = new List<ButtonPDV>();
            else
            {
                foreach (ButtonPDV item in objListBtn)
                {
                    this.Controls.Remove(item);
                }
                objListBtn.Clear();
            }
        }

        /// <summary>
        /// Messages over 200 characters drop to 12 pt to fit more text. Without a title the message
        /// panel moves up to y 12 into the title's place; with one it sits at y 78 below it.
        /// ajustaTela then resizes the form to the auto-sized labels.
        /// </summary>
        private void setTituloMensagem(string titulo, string mensagem)
        {
            this.lblTitulo.Text = titulo;
            this.lblMensagem.Text = mensagem;

            if ((mensagem != null) && (mensagem.Length > 200))
                this.lblMensagem.Font = new Font(this.lblMensagem.Font.FontFamily, 12F);
            else
                this.lblMensagem.Font = new Font(this.lblMensagem.Font.FontFamily, 14.25F);

            this.panelMensagem.Location = string.IsNullOrEmpty(titulo) ? new Point(132, 12) : new Point(132, 78);

            this.ajustaTela();
        }

        /// <summary>
        /// Shows either the static icon (true) or the animated picture (false), never both.
        /// </summary>
        private void setPictureBox(bool image)
        {
            this.pbImage.Visible = image;
            this.pbGif.Visible = !image;
        }

        /// <summary>
        /// While waiting the buttons are hidden. Afterwards the first created button gets focus:
        /// Ok, or Não for YesNo.
        /// </summary>
        private void setWait(bool wait)
        {
            foreach (ButtonPDV item in objListBtn)
            {
                item.Visible = !wait;
            }

            if ((!wait) && (objListBtn.Count > 0))
                this.objListBtn[0].Focus();
        }

        private void ajustaTela()
        {
            // Width leaves 186 px for the icon column and margins; height adds 240 px for title
            // and button bar. A 300x40 message gives 486x280, kept to the 504x313 minimum as
            // Windows does (Mono hands the smaller size to the window manager, whose frame then
            // cuts the bottom bar).
            this.Size = new Size(Math.Max(this.MinimumSize.Width, 186 + Math.Max(lblTitulo.Width, lblMensagem.Width)), Math.Max(this.MinimumSize.Height, lblMensagem.Height + 240));
            // Centres the icon vertically above the 85 px bottom bar: (313 - 96 - 85) >> 1 = 66.
            this.pbImage.Location = new Point(this.pbImage.Location.X, (this.Size.Height - this.pbImage.Height - 85) >> 1);
            this.pbGif.Location = new Point(this.pbGif.Location.X, (this.Size.Height - this.pbGif.Height - 85) >> 1);

            // Keeps the version label 20 px below the message inside the scrolling panel. For
            // example, a message 20 high at y 20 puts it at y 60.
            this.lblVersao.Location = new Point(this.lblMensagem.Location.X, (this.lblMensagem.Location.Y + this.lblMensagem.Height + 20));

        }

        #endregion

        #region Eventos

        /// <summary>
        /// Valor holds the DialogResult given to button_Create, and Show returns it once ShowDialog
        /// ends after Close.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            this.resposta = (DialogResult)(sender as ButtonPDV).Valor;
            this.Close();
        }

        /// <summary>
        /// A focused button gets a large bold font and a white border; button_Leave restores the
        /// normal font and a border matching the back colour.
        /// </summary>
        private void button_Enter(object sender, EventArgs e)
        {
            ButtonPDV obj = sender as ButtonPDV;
            obj.Font = new Font("Microsoft Sans Serif", 26.25F, FontStyle.Bold);
            obj.FlatAppearance.BorderColor = Color.White;
        }

        private void button_Leave(object sender, EventArgs e)
        {
            ButtonPDV obj = sender as ButtonPDV;
            obj.Font = new Font("Microsoft Sans Serif", 9.75F);
            obj.FlatAppearance.BorderColor = obj.BackColor;
        }

        /// <summary>
        /// Placed 70 px above the bottom edge and anchored bottom-right, so buttons follow later
        /// resizes by ajustaTela. Results other than OK, Cancel, Yes and No get no text or colour.
        /// </summary>
        private void button_Create(DialogResult resposta)
        {
            ButtonPDV obj = new ButtonPDV();
            obj.Location = new Point(this.Width - this.index * 135, this.Height - 70);
            obj.Font = new Font("Microsoft Sans Serif", 9.75F);
            obj.Size = new Size(120, 55);
            obj.TabIndex = 23;
            obj.UseVisualStyleBackColor = true;
            obj.FlatStyle = FlatStyle.Flat;
            obj.FlatAppearance.BorderSize = 3;
            obj.ForeColor = Color.White;
            obj.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            obj.TextAlign = ContentAlignment.MiddleCenter;
            obj.Click += new EventHandler(button_Click);
            obj.Enter += new EventHandler(button_Enter);
            obj.Leave += new EventHandler(button_Leave);
            obj.Valor = resposta;

            switch (resposta)
            {
                case DialogResult.OK:
                    obj.Text = "Ok";
                    obj.BackColor = Color.Green;
                    break;
                case DialogResult.Cancel:
                    obj.Text = "Cancelar";
                    obj.BackColor = Color.Red;
                    break;
                case DialogResult.Yes:
                    obj.Text = "Sim";
                    obj.BackColor = Color.Green;
                    break;
                case DialogResult.No:
                    obj.Text = "Não";
                    obj.BackColor = Color.Red;
                    break;
                default:
                    break;
            }

            obj.FlatAppearance.BorderColor = obj.BackColor;
            objListBtn.Add(obj);
            this.Controls.Add(obj);
            obj.BringToFront();
            this.index++;
        }

        #endregion

        /// <summary>
        /// Plays the sound for the stored icon on a pool thread, so showing the form does not wait
        /// for it. The Hand sound comes after a 500 Hz, 500 ms beep. Buttons are shown unless the
        /// current command asks to wait.
        /// </summary>
        private void ReportaUsuario_Shown(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                switch (icon)
                {
                    case MessageBoxIcon.Question:
                        SystemSounds.Question.Play();
                        break;
                    case MessageBoxIcon.Asterisk:
                        SystemSounds.Exclamation.Play();
                        break;
                    case MessageBoxIcon.Hand:
                        Console.Beep(500, 500);
                        SystemSounds.Hand.Play();
                        break;
                    default:
                        break;
                }
            });

            if ((this.objCommand == null) || (!this.objCommand.get_iCommand_Wait()))
                this.setWait(false);

            // Mono stacks the buttons' windows under the bottom bar made before them; moving them
            // now that their windows exist raises them over it.
            foreach (ButtonPDV item in objListBtn)
            {
                item.SendToBack();
                item.BringToFront();
            }
            // Recentred after the sizes set before showing.
            this.CenterToScreen();
        }

        private void lblTitulo_Click(object sender, EventArgs e)
        {

        }

    }
}
