/*
 * Keeps timestamped copies of a database file in a backup folder and copies one back on request.
 * Each copy is named dbName_version_yyyyMMddHHmmss.bak, and only the most recent copy carries an
 * extra "_new" part before the extension. BackupDB strips "_new" from the previous newest copy and
 * then writes a fresh "_new" copy. The lookup methods share GetDBInfoList, which parses those
 * names from the static _basePath and sorts them newest first. Every instance method reads
 * _basePath when it is called, so SetBasePath affects all later calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tool
{
    /// <summary>
    /// 数据库备份管理工具
    /// </summary>
    public class DBBackupManager
    {
        /// <summary>
        /// The single shared instance, created lazily under _obj by GetInstance.
        /// </summary>
        public static DBBackupManager _dBBackupManager;

        /// <summary>
        /// Serializes GetInstance so concurrent first calls create only one instance.
        /// </summary>
        private static object _obj = new object();

        /// <summary>
        /// The path ends with a directory separator because file names are appended to it by plain
        /// string concatenation.
        /// </summary>
        private static string _basePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backup", "DataBase") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Fixed-width and ordered from year down to second, so the third name part parses back to
        /// the exact backup time.
        /// </summary>
        private const string _dateTimeFormatStr = "yyyyMMddHHmmss";

        private const string _extensionStr = ".bak";

        /// <summary>
        /// Marker that flags the newest backup of a database. BackupDB moves it from the previous
        /// copy to the new one.
        /// </summary>
        private const string _newStr = "new";

        /// <summary>
        /// Besides returning the instance, each call recreates the folder at the current _basePath
        /// if it has gone missing.
        /// </summary>
        public static DBBackupManager GetInstance()
        {
            lock(_obj)
            {
                if(_dBBackupManager == null)
                {
                    _dBBackupManager = new DBBackupManager();
                }

                if(!Directory.Exists(_basePath))
                {
                    Directory.CreateDirectory(_basePath);
                }

                return _dBBackupManager;
            }
        }

        /// <summary>
        /// The new path is used as given; it needs a trailing directory separator, and the folder is not
        /// created here.
        /// </summary>
        public void SetBasePath(string basePath)
        {
            _basePath = basePath;
        }

        

        /// <summary>
        /// Backs up into the current _basePath.
        /// </summary>
        public bool BackupDB(string sourcePath)
        {
            return BackupDB(sourcePath, _basePath);
        }

        /// <summary>
        /// Uses the current _basePath as the folder to restore from.
        /// </summary>
        public bool RestoreDB(string targetPath, string version)
        {
            return RestoreDB(_basePath, targetPath, version);
        }

        /// <summary>
        /// 根据给定数据库名称和版本号 判断备份目录下是否存在备份文件
        /// </summary>
        public bool ExistBackupDB(string dbName, string version)
        {
            DirectoryInfo basedir = new DirectoryInfo(_basePath);

            FileInfo[] files = basedir.GetFiles();

            foreach(var file in files)
            {
                if (file.Extension.ToLower() == _extensionStr)
                {
                    string[] name = Path.GetFileNameWithoutExtension(file.Name).Split('_');
                    // Matching is exact and case-sensitive on the first two underscore-separated
                    // parts. The timestamp part is not checked, so any name with at least three
                    // parts qualifies.
                    if (name.Length >= 3 && name[0] == dbName && version == name[1])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 根据给定数据库名称 判断备份目录下是否存在备份文件
        /// </summary>
        public bool ExistBackupDB(string dbName)
        {
            DirectoryInfo basedir = new DirectoryInfo(_basePath);

            FileInfo[] files = basedir.GetFiles();

            foreach (var file in files)
            {
                if (file.Extension.ToLower() == _extensionStr)
                {
                    string[] name = Path.GetFileNameWithoutExtension(file.Name).Split('_');
                    // Same as the versioned overload, but any version matches.
                    if (name.Length >= 3 && name[0] == dbName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取给定数据库最新的备份文件
        /// </summary>
        public FileInfo LastDBFileInfo(string dbName)
        {
            DirectoryInfo basedir = new DirectoryInfo(_basePath);

            FileInfo[] files = basedir.GetFiles();

            // Picks the entry with the latest timestamp. A null result means either no parseable
            // backup exists or neither file name below is present.
            List<DBInfo> dblist = GetDBInfoList(dbName);
            if (dblist.Count > 0)
            {
                DBInfo dbinfo = dblist.First();

                string newestBackupName = dbinfo.DbName + "_" + dbinfo.Version + "_" + dbinfo.DbCreateTime.ToString(_dateTimeFormatStr) + "_" + _newStr + _extensionStr;

                // The newest copy may still carry "_new" or may already have been renamed, so both
                // names are tried.
                string newestBackupPlainName = dbinfo.DbName + "_" + dbinfo.Version + "_" + dbinfo.DbCreateTime.ToString(_dateTimeFormatStr) + _extensionStr;
                var query = from item in files.ToList()
                            where item.Name == newestBackupName || item.Name == newestBackupPlainName
                            select item;
                if(query.Count() >0)
                {
                    return query.ElementAt(0);
                }
            }

            return null;
        }

        /// <summary>
        /// 根据数据库名称查询对应备份文件
        /// </summary>
        private List<DBInfo> GetDBInfoList(string dbName)
        {
            DirectoryInfo basedir = new DirectoryInfo(_basePath);

            FileInfo[] files = basedir.GetFiles();

            List<DBInfo> dblist = new List<DBInfo>();

            foreach(var file in files)
            {
                if (file.Extension.ToLower() == _extensionStr)
                {
                    DBInfo dbinfo = new DBInfo();
                    string[] name = Path.GetFileNameWithoutExtension(file.Name).Split('_');
                    // Files with fewer than three parts are skipped. A database name containing
                    // '_' is split too, so only the text before its first underscore is compared.
                    if(name.Length >= 3)
                    {
                        // A null or empty dbName disables this filter, and backups of all
                        // databases are returned.
                        if(!string.IsNullOrEmpty(dbName) && name[0] != dbName)
                        {
                            continue;
                        }

                        dbinfo.DbName = name[0];
                        dbinfo.Version = name[1];

                        DateTime dt;
                        // A file whose third part is not a valid timestamp is left out of the list
                        // entirely.
                        bool parse = DateTime.TryParseExact(name[2], _dateTimeFormatStr, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt);
                        if(parse)
                        {
                            dbinfo.DbCreateTime = DateTime.ParseExact(name[2], _dateTimeFormatStr, CultureInfo.CurrentCulture);

                            dblist.Add(dbinfo);
                        }
                    }
                }
            }

            // Multiplying by -1 reverses the order, so index 0 is the newest backup.
            dblist.Sort((DBInfo db1,DBInfo db2) => {
                return db1.DbCreateTime.CompareTo(db2.DbCreateTime) * -1;
            });

            return dblist;
        }

        /// <summary>
        /// 获取数据库Version号
        /// </summary>
        public string LastDBVersion(string dbName)
        {
            // Returns "" when no parseable backup exists.
            List<DBInfo> dblist = GetDBInfoList(dbName);
            if (dblist.Count > 0)
            {
                DBInfo dbinfo = dblist.First();

                return dbinfo.Version;
            }

            return "";
        }

        /// <summary>
        /// 备份数据库文件
        /// </summary>
        public bool BackupDB(string sourcePath, string targetPath)
        {
            // Only a missing source or an empty file name yields false. IO errors from the rename
            // or copy below propagate as exceptions.
            if (!File.Exists(sourcePath))
            {
                return false;
            }

            string dbName = Path.GetFileNameWithoutExtension(sourcePath);

            if(string.IsNullOrEmpty(dbName))
            {
                return false;
            }

            // Application.ProductVersion has to be in System.Version format, otherwise this
            // constructor throws.
            var version = new Version(Application.ProductVersion);

            string backupPath = targetPath + dbName + "_" + version.ToString() + "_" + DateTime.Now.ToString(_dateTimeFormatStr) + "_" + _newStr + _extensionStr;

            DirectoryInfo basedir = new DirectoryInfo(targetPath);

            FileInfo[] files = basedir.GetFiles();

            // The list is parsed from _basePath, while files comes from targetPath. The rename
            // below happens only when that newest name also exists in targetPath.
            List<DBInfo> dblist = GetDBInfoList(dbName);

            //新文件改名
            if (dblist.Count > 0)
            {
                DBInfo dbinfo = dblist.First();

                string newestBackupName = dbinfo.DbName + "_" + dbinfo.Version + "_" + dbinfo.DbCreateTime.ToString(_dateTimeFormatStr) + "_" + _newStr + _extensionStr;

                var query = from item in files.ToList()
                            where item.Name == newestBackupName
                            select item;
                if (query.Count() > 0)
                {
                    var file = query.ElementAt(0);

                    // Renames the previous newest copy to its plain name, so after this backup
                    // only the new copy carries "_new".
                    file.MoveTo(Path.Combine(targetPath + dbinfo.DbName + "_" + dbinfo.Version + "_" + dbinfo.DbCreateTime.ToString(_dateTimeFormatStr) + _extensionStr));
                }
            }

            //拷贝文件
            var sourceFile = new FileInfo(sourcePath);
            // CopyTo does not overwrite, so a second backup of the same database within the same
            // second throws.
            sourceFile.CopyTo(backupPath);

            return true;
        }

        /// <summary>
        /// 还原数据库
        /// </summary>
        /// <param name="sourcePath">备份文件目录</param>
        /// <param name="targetPath">文件还原目录</param>
        /// <param name="version">还原文件版本</param>
        public bool RestoreDB(string sourcePath, string targetPath, string version)
        {
            string dbName = Path.GetFileNameWithoutExtension(sourcePath);

            // The backup folder path usually ends with a directory separator, so its file name part is empty
            // and dbName becomes ""; GetDBInfoList then matches backups of every database, not
            // only one.
            string[] array = dbName.Split('_');

            // When the last path segment has underscores, for example "app_1.2", only the part
            // before the first one is used as the database filter.
            if (array.Length > 1)
                dbName = array[0];

            DirectoryInfo dir = new DirectoryInfo(sourcePath);

            FileInfo[] files = dir.GetFiles();

            // The list is read from _basePath, while files is listed from sourcePath.
            List<DBInfo> dblist = GetDBInfoList(dbName);

            //按创建时间排序
            dblist.Sort((DBInfo db1, DBInfo db2) => {
                return db1.DbCreateTime.CompareTo(db2.DbCreateTime) * -1;
            });

            #region 获取数据库文件
            if (dblist.Count > 0)
            {
                DBInfo dbinfo = dblist.First();

                //最新的文件并且版本号一致
                if (version == dbinfo.Version)
                {
                    string newestBackupName = dbinfo.DbName + "_" + dbinfo.Version + "_" + dbinfo.DbCreateTime.ToString(_dateTimeFormatStr) + "_" + _newStr + _extensionStr;

                    string newestBackupPlainName = dbinfo.DbName + "_" + dbinfo.Version + "_" + dbinfo.DbCreateTime.ToString(_dateTimeFormatStr) + _extensionStr;
                    var query = from item in files.ToList()
                                where item.Name == newestBackupName || item.Name == newestBackupPlainName
                                select item;
                    if (query.Count() > 0)
                    {
                        FileInfo file = query.ElementAt(0);
                        // CopyTo without overwrite throws if the target exists, so any existing
                        // file is deleted first.
                        if (File.Exists(targetPath))
                        {
                            File.Delete(targetPath);
                        }
                        file.CopyTo(targetPath);
                        return true;
                    }
                }
            }

            // Reached when there are no backups, the newest backup has a different version, or
            // neither of its names is found in sourcePath.
            return false;
            #endregion
        }

        /// <summary>
        /// 数据库信息
        /// </summary>
        internal class DBInfo
        {
            /// <summary>
            /// 数据库名称
            /// </summary>
            internal string DbName { get; set; }

            /// <summary>
            /// 数据库版本
            /// </summary>
            internal string Version { get; set; }

            /// <summary>
            /// 数据库创建时间
            /// </summary>
            internal DateTime DbCreateTime { get; set; }

            public DBInfo()
            {
            }
        }
    }
}
