/*
 * Holds WinForms helpers that pause and resume repainting of a control through the Win32
 * WM_SETREDRAW message. A backup action asks for confirmation and a target .sql file, then runs
 * the backup command in ReportaUsuario's background progress window.
 */
using System;
using System.Windows.Forms;
using BLL;
using CTRL;

namespace TelasComuns
{
    public class UtilWinForms
    {
        #region RedrawControl

        /// <summary>
        /// The Win32 message that turns a window's redrawing off (wParam false) or on (true).
        /// </summary>
        private const int WM_SETREDRAW = 11;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,
          // handle to destination window
          int wMsg,
          // message
          bool wParam,
          // first message parameter
          int lParam
          // second message parameter
          );

        /// <summary>
        /// Pair each call with ResumeDrawing, or the control stops painting on Windows.
        /// </summary>
        public static void SuspendDrawing(Control parent)
        {
            // user32 exists only on Windows; elsewhere the control keeps repainting meanwhile.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        /// <summary>
        /// Invalidate(true) repaints the control and its children, showing the changes made while
        /// drawing was off.
        /// </summary>
        public static void ResumeDrawing(Control parent)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Invalidate(true);
        }

        #endregion

        #region Backup
        /// <summary>
        /// Cancelling either the confirmation or the file dialog does nothing; only OK on both
        /// starts the backup.
        /// </summary>
        public static void RealizaBackup()
        {
            if (MessageBox.Show("A realização do BACKUP implica no travamento de TODO o sistema!\r\nConfirma o Backup?", "Atenção", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                SaveFileDialog objFileDialog = new SaveFileDialog();
                objFileDialog.Filter = "Sql File|*.sql";
                objFileDialog.Title = "Backup";
                if (objFileDialog.ShowDialog() == DialogResult.OK)
                {
                    UtilWinForms.RealizaBackup(objFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Returns at once; the work runs in the background, and its progress and result appear in
        /// ReportaUsuario.
        /// </summary>
        public static void RealizaBackup(string copyTo)
        {
            ReportaUsuario.ShowRunBackGroundWork(new ControlerBackup(copyTo));
        }
        #endregion

    }
}
