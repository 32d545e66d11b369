/*
 * Checks a Squirrel update feed, applies any pending release, prepares the new version's folder
 * and relaunches into it. A static entry method, MainRetaguada or MainWeltalorFacil, first picks
 * the feed by setting the shared uri and answers Squirrel's install, update and uninstall events
 * by managing shortcuts. Later, UpdateAsync on an instance downloads the release, copies files
 * into the new app folder, loads migrations from there, and ends other matching processes. It also
 * records restart, newExe and finalMessage. RestartApp reads restart and newExe, so it must be
 * called after UpdateAsync to launch the new executable.
 */
using AcessoBD;
using CustomControls;
using Squirrel;
using System.Diagnostics;
using System;
using System.Linq;
using System.IO;
using System.Threading.Tasks;

namespace Telas
{
    public class Squirrel : Aguarde
    {
        private const string URI_RETAGUARDA = "https://updates.example/setupretaguarda";
        private const string URI_WELTALOR_FACIL = "https://updates.example/setupfacil";

        /// <summary>
        /// Static and shared by every instance. Only MainRetaguada or MainWeltalorFacil sets it, so
        /// one of them must run before UpdateAsync or WeltalorFacil and ExeName give the right
        /// answer.
        /// </summary>
        private static string uri;
        /// <summary>
        /// Set on both branches of UpdateAsync, either to the success text naming the new version
        /// or to the no-update text; stays null until UpdateAsync finishes.
        /// </summary>
        private string finalMessage;
        private string dirNew;
        /// <summary>
        /// False until UpdateAsync applies a release; while it is false, RestartApp does nothing.
        /// </summary>
        private bool restart;
        /// <summary>
        /// Full path of ExeName inside dirNew. It stays null when no release was applied, and then
        /// RestartApp restarts without a path.
        /// </summary>
        private string newExe;

        public string FinalMessage
        {
            get
            {
                return finalMessage;
            }
            set
            {
                finalMessage = value;
            }
        }
        /// <summary>
        /// True only when uri equals the WeltalorFacil feed, so it is also false while uri is still
        /// null.
        /// </summary>
        public bool WeltalorFacil {
            get
            {
                return uri == URI_WELTALOR_FACIL;
            }
        }
        /// <summary>
        /// For example, after MainWeltalorFacil this gives "WeltalorFacil.exe". After
        /// MainRetaguada, or with uri unset, it gives "EvriRo.exe".
        /// </summary>
        public string ExeName
        {
            get
            {
                return WeltalorFacil ? "WeltalorFacil.exe" : "EvriRo.exe";
            }
        }
        public async Task UpdateAsync() {
            var localAppData = UpdateManager.GetLocalAppDataDirectory();
            using (var mgr = new UpdateManager(uri)) {
                notify("Verificando atualização");
                var updateInfo = await mgr.CheckForUpdate();

                // An empty ReleasesToApply means nothing is pending, so only the no-update message
                // is set and restart stays false.
                if (updateInfo.ReleasesToApply.Any()) {

                    // The version shown is that of the last release in the list.
                    notify($"Atualizando para a versão {updateInfo.ReleasesToApply.Last().Version}.\r\nBaixando arquivos.");
                    var newVersion = await mgr.UpdateApp();
                    // Set as soon as UpdateApp returns. If a later step throws, restart is already
                    // true while newExe may still be null.
                    restart = true;

                    var dirUpdate1 = Directory.GetCurrentDirectory();
                    // The new folder is a sibling of the working directory. For example, a working
                    // directory X\app-1.2.0 and a new version of 1.3.0 give X\app-1.3.0.
                    dirNew = Path.Combine(Directory.GetParent(dirUpdate1).FullName, $"app-{newVersion.Version}");
                    notify("Copiando dependências para a nova versão.");
                    // Runs after UpdateApp, from the running version's working directory into
                    // dirNew.
                    Util.DiretorioCopiaDiff(dirUpdate1, dirNew);

                    notify("Carregando migrações.");
                    // Migrations are loaded from dirNew, so the new version's files are the ones
                    // used. The error handler passes only the file name to notify and does not use
                    // the exception.
                    using (Migracao migracao = new Migracao())
                    {
                        migracao.onErro += (fileName, ex) => { notify("Migração " + fileName); };
                        migracao.CarregaMigracoes(false, dirNew);
                        
                    }

                    var current = Process.GetCurrentProcess();
                    // Every other process whose name contains "weltalor" in any case is killed, so
                    // none keeps files of the old version open. The current process is spared by
                    // its Id.
                    foreach (var p in Process.GetProcesses())
                    {
                        if (p.Id != current.Id && p.ProcessName.ToLower().Contains("weltalor"))
                        {
                            p.Kill();
                        }
                    }
                    // Built after the process loop. ExeName depends on uri, so the entry method
                    // that was used decides which executable is restarted.
                    newExe = Path.Combine(dirNew, ExeName);
                    finalMessage = $"Computador atualizado com sucesso.\r\nO sistema vai reiniciar para que a versão {newVersion.Version} entre em vigor.";
                } else {
                    finalMessage = "Nenhuma atualização encontrada.";
                }
            }
        }
        /// <summary>
        /// Does nothing unless UpdateAsync applied a release. Any failure from UpdateManager is
        /// rethrown as a new exception with the original as its inner exception.
        /// </summary>
        public void RestartApp() {
            if (restart) {
                try
                {
                    if (String.IsNullOrEmpty(newExe))
                        UpdateManager.RestartApp();
                    else
                        UpdateManager.RestartApp(newExe);
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha ao reiniciar o sisteam, por favor reinicie o sistema manualmente.", ex);
                }                
            }
        }

        /// <summary>
        /// Uses the same name test as UpdateAsync to end other processes, then calls RestartApp
        /// without a path. It needs no instance and does not depend on uri.
        /// </summary>
        public static void RestartAllWeltalor()
        {
            var current = Process.GetCurrentProcess();
            foreach (var p in Process.GetProcesses())
            {
                if (p.Id != current.Id && p.ProcessName.ToLower().Contains("weltalor"))
                {
                    p.Kill();
                }
            }
            UpdateManager.RestartApp();
        }

        /// <summary>
        /// Sets the shared uri before anything else, so a later UpdateAsync uses this feed and
        /// ExeName gives "EvriRo.exe".
        /// </summary>
        public static void MainRetaguada()
        {
            uri = URI_RETAGUARDA;
            using (var mgr = new UpdateManager(uri))
            {
                SquirrelAwareApp.HandleEvents(
                    onInitialInstall: v =>
                    {
                        mgr.CreateShortcutsForExecutable("EvriRo.exe", ShortcutLocation.Desktop);
                        mgr.CreateShortcutsForExecutable("EvriRo.exe", ShortcutLocation.StartMenu);

                        mgr.CreateShortcutsForExecutable("WeltalorVendas.exe", ShortcutLocation.Desktop);
                        mgr.CreateShortcutsForExecutable("WeltalorVendas.exe", ShortcutLocation.StartMenu);

                        // PrinoRo is placed only in Startup, so it runs when the user
                        // logs on.
                        mgr.CreateShortcutsForExecutable("PrinoRo.exe", ShortcutLocation.Startup);
                    },
                    onAppUpdate: v =>
                    {
                        // On update, the same shortcuts as on first install are created again.
                        mgr.CreateShortcutsForExecutable("EvriRo.exe", ShortcutLocation.Desktop);
                        mgr.CreateShortcutsForExecutable("EvriRo.exe", ShortcutLocation.StartMenu);

                        mgr.CreateShortcutsForExecutable("WeltalorVendas.exe", ShortcutLocation.Desktop);
                        mgr.CreateShortcutsForExecutable("WeltalorVendas.exe", ShortcutLocation.StartMenu);

                        mgr.CreateShortcutsForExecutable("PrinoRo.exe", ShortcutLocation.Startup);
                    },
                    onFirstRun: null,
                    onAppUninstall: v =>
                    {
                        // Removes each shortcut that install and update create, at the same
                        // locations.
                        mgr.RemoveShortcutsForExecutable("EvriRo.exe", ShortcutLocation.Desktop);
                        mgr.RemoveShortcutsForExecutable("EvriRo.exe", ShortcutLocation.StartMenu);

                        mgr.RemoveShortcutsForExecutable("WeltalorVendas.exe", ShortcutLocation.Desktop);
                        mgr.RemoveShortcutsForExecutable("WeltalorVendas.exe", ShortcutLocation.StartMenu);

                        mgr.RemoveShortcutsForExecutable("PrinoRo.exe", ShortcutLocation.Startup);
                    },
                    onEveryRun: null);
            }
        }
        /// <summary>
        /// Same flow as MainRetaguada, but for the WeltalorFacil feed and its single executable.
        /// </summary>
        public static void MainWeltalorFacil()
        {
            // After this, WeltalorFacil is true and ExeName gives "WeltalorFacil.exe".
            uri = URI_WELTALOR_FACIL;
            using (var mgr = new UpdateManager(uri))
            {
                SquirrelAwareApp.HandleEvents(
                    onInitialInstall: v =>
                    {
                        mgr.CreateShortcutsForExecutable("WeltalorFacil.exe", ShortcutLocation.Desktop);
                        mgr.CreateShortcutsForExecutable("WeltalorFacil.exe", ShortcutLocation.StartMenu);

                    },
                    onAppUpdate: v =>
                    {
                        mgr.CreateShortcutsForExecutable("WeltalorFacil.exe", ShortcutLocation.Desktop);
                        mgr.CreateShortcutsForExecutable("WeltalorFacil.exe", ShortcutLocation.StartMenu);

                    },
                    onFirstRun: null,
                    onAppUninstall: v =>
                    {
                        mgr.RemoveShortcutsForExecutable("WeltalorFacil.exe", ShortcutLocation.Desktop);
                        mgr.RemoveShortcutsForExecutable("WeltalorFacil.exe", ShortcutLocation.StartMenu);

                    },
                    onEveryRun: null);
            }
        }
    }
}
