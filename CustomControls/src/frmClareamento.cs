using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Light, half-transparent veil over the active window while a dialog is shown on top of it
    /// (the kiosk's PIX QR code, for instance), so only the dialog stands out.
    /// </summary>
    public class frmClareamento : Form
    {
        /// <summary>
        /// Shows form modally over the veil and removes the veil when it closes.
        /// </summary>
        public static void Show(Form form)
        {
            Form fundo = Form.ActiveForm;
            using (frmClareamento veu = new frmClareamento(fundo))
            {
                if (fundo != null)
                    veu.Show((IWin32Window)fundo);
                else
                    veu.Show();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog(veu);
                veu.Close();
            }
        }

        private frmClareamento(Form fundo)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.White;
            Opacity = 0.6;
            Bounds = fundo != null ? fundo.Bounds : Screen.PrimaryScreen.Bounds;
        }
    }
}
