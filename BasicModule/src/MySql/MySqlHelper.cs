/*
 * Runs SQL text against a MySQL database picked from local config: state 1 selects the input
 * interface and other values the output interface. Each call builds a new connection, opens it and
 * runs one statement. Failure is reported through an error-message out value plus a null or -1
 * result. Reads default to the input side and writes to the output side. ExecuteReader hands back
 * an open reader whose connection closes only when the reader does; GetDataList and GetCount pass
 * that reader on to DataHelper.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using BasicModule.SqlData;

namespace BasicModule.MySql
{
    public class MySqlHelper : DataHelper
    {

        /// <summary>
        /// 初始化SqlConnection
        /// </summary>
        /// <returns></returns>
        private static MySqlConnection GetMySqlCon(out string errorMg, int state)
        {
            // A missing config returns null and leaves the message from GetLocalConfigs in
            // errorMg. ExecuteReader, UpdateDataset and Add check for that null.
            Config configSql = ConfigManager.Getstance().GetLocalConfigs(out errorMg);
            if (configSql == null)
            {
                return null;
            }
            Put putdata = configSql.OutputInterface;

            // State 1 picks the input side; 2 and any other value keep the output side set above.
            switch (state)
            {
                case 1:
                    //链接Input
                    putdata = configSql.InputInterface;
                    break;
                case 2:
                    //链接Output
                    putdata = configSql.OutputInterface;
                    break;
                default:
                    break;
            }

            // The port part is left out when empty: for example, host "h" with no port and user
            // "u" gives "server=h;uid=u;pwd=...;database=...;charset=utf8". The connection is
            // returned unopened.
            string connValue = "server=" + putdata.Data.DbHost + (string.IsNullOrEmpty(putdata.Data.DbPort) ? "" : ";port=" + putdata.Data.DbPort) + ";uid=" + putdata.Data.DbUser + ";pwd=" + putdata.Data.DbPassword + ";database=" +
                        putdata.Data.DbName + ";charset=utf8";
            MySqlConnection mysqlCon = new MySqlConnection(connValue);
            return mysqlCon;
        }

        /// <summary>
        /// 初始化命令对象
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="mysqlCon"></param>
        /// <returns></returns>
        private static MySqlCommand GetSqlCommand(String sql, MySqlConnection mysqlCon)
        {
            MySqlCommand sqlCommand = new MySqlCommand(sql, mysqlCon);
            return sqlCommand;
        }

        /// <summary>
        /// 根据sql语句返回结果集
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(string sql, out string errorMg, int state)
        {
            // Fills a DataSet through an adapter. Any exception, including one from a missing
            // config, is caught and gives null with its message in errorMg.
            errorMg = "";
            if (String.IsNullOrEmpty(sql))
            {
                errorMg = "sql语句为空";
                return null;
            }

            try
            {
                using (MySqlConnection mysqlCon = GetMySqlCon(out errorMg, state))
                {
                    mysqlCon.Open();
                    DataSet ds = new DataSet();

                    MySqlCommand cmd = new MySqlCommand(sql, mysqlCon);

                    MySqlDataAdapter ada = new MySqlDataAdapter(cmd);
                    ada.Fill(ds);
                    mysqlCon.Close();
                    return ds;
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                errorMg = ex.Message;
                return null;
            }

        }

        /// <summary>
        /// 查询数据库
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static MySqlDataReader ExecuteReader(string sql, out string errorMg, int state)
        {
            // Returns null with an error message for empty SQL, a missing config, or a failed open
            // or execute. On success the reader must be closed by its user, since
            // CommandBehavior.CloseConnection ties the connection's life to it.
            errorMg = "";
            if (String.IsNullOrEmpty(sql))
            {
                errorMg = "sql语句为空";
                return null;
            }
            MySqlConnection mysqlCon = GetMySqlCon(out errorMg, state);
            if (mysqlCon == null)
            {
                return null;
            }
            try
            {
                mysqlCon.Open();
                MySqlCommand sqlCommand = new MySqlCommand(sql, mysqlCon);
                MySqlDataReader sdr = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return sdr;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                errorMg = ex.Message;
                mysqlCon.Close();
                return null;
            }
        }

        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int UpdateDataset(string sql, out string errorMg, int state = 2)
        {
            // Returns the number of rows affected, so 0 means the statement ran but changed
            // nothing, while -1 marks empty SQL, a missing config or an exception.
            errorMg = "";
            if (String.IsNullOrEmpty(sql))
            {
                errorMg = "sql语句为空";
                return -1;
            }
            MySqlConnection mysqlCon = GetMySqlCon(out errorMg, state);
            if (mysqlCon == null)
            {
                return -1;
            }
            try
            {
                mysqlCon.Open();
                MySqlCommand cmd = new MySqlCommand(sql, mysqlCon);
                int rows = cmd.ExecuteNonQuery();
                mysqlCon.Close();
                return rows;
            }
            catch (System.Exception e)
            {
                mysqlCon.Close();
                errorMg = e.Message;
                return -1;
            }
        }

        /// <summary>
        /// 数据库添加
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int Add(string sql, out string errorMg, int state = 2)
        {
            errorMg = "";
            if (String.IsNullOrEmpty(sql))
            {
                errorMg = "sql语句为空";
                return -1;
            }
            // The identity query is appended with no separator, so the given SQL must end with
            // ";". For example, "insert ...;" becomes "insert ...;select @@identity".
            sql = sql + "select @@identity";
            using (MySqlConnection mysqlCon = GetMySqlCon(out errorMg, state))
            {
                if (mysqlCon == null)
                {
                    return -1;
                }
                using (MySqlCommand cmd = new MySqlCommand(sql, mysqlCon))
                {
                    try
                    {
                        mysqlCon.Open();
                        MySqlDataReader sdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                        int rtId = -1;
                        if (sdr.Read())
                        {
                            rtId = sdr.GetInt32("@@identity");
                        }
                        // Closing the reader also closes the connection because of
                        // CloseConnection; the using blocks then dispose both.
                        sdr.Close();
                        // An id of 0 is turned into -1, so 0 never reaches callers and -1 marks
                        // every failure.
                        if (rtId == 0)
                        {
                            rtId = -1;
                        }
                        return rtId;
                    }
                    catch (System.Exception e)
                    {
                        mysqlCon.Close();
                        errorMg = e.Message;
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 从mysql中获取列表数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static List<T> GetDataList<T>(string sql, out string errorMessage)
        {
            // List queries always use state 1, the input interface.
            MySqlDataReader reader = ExecuteReader(sql, out errorMessage, 1);
            return DataHelper.GetDataList<T>(reader);
        }

        /// <summary>
        /// 获取条数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="errorMessage"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetCount(string sql, out string errorMessage, string key = "total")
        {
            // The count comes from the column named by key, "total" by default, on the input
            // interface.
            MySqlDataReader reader = ExecuteReader(sql, out errorMessage, 1);
            return DataHelper.GetCount(reader, key);
        }
    }
}
