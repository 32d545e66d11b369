// Stand-in for Squirrel.Windows' UpdateManager (not served). There is no update feed on this host:
// CheckForUpdate finds no release, so UpdateApp has nothing to apply; shortcuts are not made
// (no Windows shell), and RestartApp starts the program again.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Squirrel
{
    public enum ShortcutLocation
    {
        StartMenu = 1,
        Desktop = 2,
        Startup = 4,
    }

    /// <summary>One release of the feed.</summary>
    public class ReleaseEntry
    {
        public ReleaseEntry(Version version)
        {
            Version = version;
        }

        public Version Version { get; }
    }

    /// <summary>What CheckForUpdate found: the releases newer than the running one.</summary>
    public class UpdateInfo
    {
        public UpdateInfo(ReleaseEntry currentlyInstalledVersion, IEnumerable<ReleaseEntry> releasesToApply)
        {
            CurrentlyInstalledVersion = currentlyInstalledVersion;
            ReleasesToApply = releasesToApply.ToList();
        }

        public ReleaseEntry CurrentlyInstalledVersion { get; }

        public List<ReleaseEntry> ReleasesToApply { get; }
    }

    public class UpdateManager : IDisposable
    {
        private readonly string urlOrPath;

        public UpdateManager(string urlOrPath)
        {
            this.urlOrPath = urlOrPath;
        }

        /// <summary>The per-user folder under which Squirrel installs its applications.</summary>
        public static string GetLocalAppDataDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        private static ReleaseEntry versaoAtual()
        {
            Assembly exe = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return new ReleaseEntry(exe.GetName().Version);
        }

        /// <summary>No feed is reached from this host: nothing newer than the running version.</summary>
        public Task<UpdateInfo> CheckForUpdate()
        {
            return Task.FromResult(new UpdateInfo(versaoAtual(), new ReleaseEntry[0]));
        }

        /// <summary>Applies what CheckForUpdate found (nothing), so the running version stays.</summary>
        public async Task<ReleaseEntry> UpdateApp()
        {
            UpdateInfo info = await CheckForUpdate();
            return info.ReleasesToApply.LastOrDefault() ?? info.CurrentlyInstalledVersion;
        }

        /// <summary>Shortcuts belong to the Windows shell, which this host has not.</summary>
        public void CreateShortcutsForExecutable(string exeName, ShortcutLocation locations)
        {
        }

        public void RemoveShortcutsForExecutable(string exeName, ShortcutLocation locations)
        {
        }

        /// <summary>Starts the running program again and ends this one.</summary>
        public static void RestartApp(string exeToStart = null)
        {
            string exe = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location;
            if (!String.IsNullOrEmpty(exeToStart))
                exe = Path.IsPathRooted(exeToStart) ? exeToStart : Path.Combine(Path.GetDirectoryName(exe), exeToStart);
            Process.Start(new ProcessStartInfo(exe) { WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false });
            Application.Exit();
            Environment.Exit(0);
        }

        public void Dispose()
        {
        }
    }

    public static class SquirrelAwareApp
    {
        /// <summary>
        /// Squirrel starts the program with --squirrel-install/-updated/-uninstall/-firstrun on its
        /// install hooks; the callbacks run for those, and the hooks end the process. A normal start
        /// (no such argument) runs only onEveryRun.
        /// </summary>
        public static void HandleEvents(Action<Version> onInitialInstall = null, Action<Version> onAppUpdate = null, Action<Version> onAppUninstall = null, Action onFirstRun = null, Action<Version> onEveryRun = null)
        {
            string[] args = Environment.GetCommandLineArgs().Skip(1).ToArray();
            Version versao = args.Length > 1 && Version.TryParse(args[1], out Version v) ? v : new Version(0, 0);
            Action<Version> gancho = null;
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "--squirrel-install": gancho = onInitialInstall; break;
                case "--squirrel-updated": gancho = onAppUpdate; break;
                case "--squirrel-uninstall": gancho = onAppUninstall; break;
                case "--squirrel-firstrun": onFirstRun?.Invoke(); break;
            }
            if (gancho != null)
            {
                gancho(versao);
                Environment.Exit(0);
            }
            onEveryRun?.Invoke(versao);
        }
    }
}
