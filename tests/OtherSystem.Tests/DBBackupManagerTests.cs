/*
 * Runs DBBackupManager against a fresh folder for each test: the constructor points the shared
 * instance at it and writes a small source file, and Dispose deletes the folder. Backups are named
 * name_version_timestamp, and the newest carries a _new suffix that an older backup loses once a
 * newer one is made.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Tool;
using Xunit;

namespace OtherSystem.Tests
{
    public class DBBackupManagerTests : IDisposable
    {
        readonly string _dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bk" + Guid.NewGuid().ToString("N"));
        readonly string _source;
        readonly DBBackupManager _manager = DBBackupManager.GetInstance();
        /// <summary>
        /// Parsing through Version puts the product version in the form the backup file names
        /// carry.
        /// </summary>
        readonly string _version = new Version(Application.ProductVersion).ToString();

        public DBBackupManagerTests()
        {
            Directory.CreateDirectory(_dir);
            // GetInstance returns one shared manager, so each test sets its base path again, with
            // a trailing separator.
            _manager.SetBasePath(_dir + Path.DirectorySeparatorChar);
            _source = Path.Combine(_dir, "patients.sqlite");
            File.WriteAllText(_source, "first");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Backup_IsNamedByVersionAndTime_AndIsTheLatest()
        {
            // An older 0.9 backup already marked newest; after BackupDB it should remain, but
            // without _new.
            File.WriteAllText(Path.Combine(_dir, "patients_0.9_20200101000000_new.bak"), "old");

            Assert.True(_manager.BackupDB(_source));

            var latest = _manager.LastDBFileInfo("patients");
            Assert.StartsWith("patients_" + _version + "_" + DateTime.Now.ToString("yyyyMMdd"), latest.Name);
            Assert.EndsWith("_new.bak", latest.Name);
            Assert.Equal("first", File.ReadAllText(latest.FullName));
            Assert.Equal(_version, _manager.LastDBVersion("patients"));
            Assert.True(File.Exists(Path.Combine(_dir, "patients_0.9_20200101000000.bak")));
            Assert.True(_manager.ExistBackupDB("patients", "0.9"));
            // A name with no backups gives no file info and no version.
            Assert.Null(_manager.LastDBFileInfo("orders"));
            Assert.Equal("", _manager.LastDBVersion("orders"));
        }

        [Fact]
        public void Backup_OfMissingFile_Fails()
        {
            Assert.False(_manager.BackupDB(Path.Combine(_dir, "missing.sqlite")));
            Assert.False(_manager.ExistBackupDB("missing"));
        }

        [Fact]
        public void Restore_CopiesTheLatestBackup_OnlyForItsVersion()
        {
            Assert.True(_manager.BackupDB(_source));
            File.WriteAllText(_source, "changed");

            // Asking for a version that has no backup of this file fails and leaves the source as
            // it was.
            Assert.False(_manager.RestoreDB(_source, "0.9"));
            Assert.Equal("changed", File.ReadAllText(_source));

            Assert.True(_manager.RestoreDB(_source, _version));
            Assert.Equal("first", File.ReadAllText(_source));
        }
    }
}
