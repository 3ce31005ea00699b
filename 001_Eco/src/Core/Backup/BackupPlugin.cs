/*
 * Backs up the world save by copying the files in the storage folder into a new timestamped
 * subfolder of Backup. The copy runs on a thread-pool task, and the last folder it finished is
 * kept for the status text.
 */
namespace Eco.Core.Backup
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

    /// <summary>Keeps copies of the world save in Backup/, one folder per backup named by its time.</summary>
    public class BackupPlugin : Singleton<BackupPlugin>, IServerPlugin
    {
        /// <summary>
        /// A relative path, so backups land under the process's current working directory.
        /// </summary>
        public const string BackupFolder = "Backup";
        string lastBackup;

        /// <summary>
        /// Reports no backup until a copy has completed during this run.
        /// </summary>
        public string GetStatus()   => this.lastBackup == null ? Localizer.DoStr("No backup yet") : Localizer.Do($"Last backup: {this.lastBackup}");
        public string GetCategory() => Localizer.DoStr("System");
        public override string ToString() => Localizer.DoStr("Backup");

        /// <summary>Copies the current save into a new backup folder.</summary>
        public Task DoHeadBackupAsync() => Task.Run(() =>
        {
            // With no storage folder there is nothing to copy, so no folder is made and the status
            // stays unchanged.
            if (!Directory.Exists(StorageManager.StorageFolder)) return;
            // Named by local time down to the second, so two backups in the same second share a
            // folder. The overwrite flag below then replaces the first backup's files.
            var target = Path.Combine(BackupFolder, DateTime.Now.ToString("yyyyMMdd-HHmmss"));
            Directory.CreateDirectory(target);
            // GetFiles lists only top-level files, so subfolders of the save are not copied.
            foreach (var file in Directory.GetFiles(StorageManager.StorageFolder))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            // Set only after every file has been copied; a failed copy leaves the previous status.
            this.lastBackup = target;
            Log.WriteLine(Localizer.Do($"Backup saved to {target}"));
        });
    }
}
