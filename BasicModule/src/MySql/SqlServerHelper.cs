/*
 * Runs SQL Server queries against the database chosen by the local configuration. Connection
 * builds an unopened connection from the input or output interface settings; ExecuteReader and
 * ExecuteNonQuery open it and report problems through errorMessage with a null or -1 result rather
 * than by throwing. Readers are returned still open, and the connection closes when the reader is
 * closed. GetCount and GetDataList always query the input interface and pass the reader to the
 * shared DataHelper routines.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using BasicModule.SqlData;


namespace BasicModule.MySql
{
    /// <summary>
    /// SQL Server access with the same state rule: 1 selects input, anything else selects output.
    /// </summary>
    public class SqlServerHelper : BasicModule.SqlData.DataHelper
    {
        static Object _obj = new object();
        /// <summary>
        /// Returns null when the configuration cannot be loaded, with the reason left in errorMg by
        /// GetLocalConfigs. The connection is not opened here.
        /// </summary>
        private static SqlConnection Connection(out string errorMg,int state)
        {
            var configSql = ConfigManager.Getstance().GetLocalConfigs(out errorMg);
            if(configSql==null)
            {
                return null;
            }
            // Output is the starting choice, so state 2 and any other value other than 1 keep it.
            Put putdata = configSql.OutputInterface;

             switch (state)
             {
                 case 1:
                     //链接Input
                     putdata = configSql.InputInterface;
                     break;
                 default :
                     break;
             }

             // No extra connection options are added, so the provider defaults apply.
             string connValue = "server=" + putdata.Data.DbHost + ";uid=" + putdata.Data.DbUser + ";pwd=" + putdata.Data.DbPassword + ";database=" +
                        putdata.Data.DbName;

             SqlConnection Connection = new SqlConnection(connValue);
             return Connection;
        }

        /// <summary>
        /// 查询数据库
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private static SqlDataReader ExecuteReader(string sql, out string errorMessage,int state)
        {
            // Cleared first so the out value is always set. Connection may overwrite it with a
            // configuration error.
            errorMessage = "";
            if (String.IsNullOrEmpty(sql))
            {
                errorMessage = "sql语句为空";
                return null;
            }
            SqlConnection connection = Connection(out errorMessage,state);
            if (connection == null)
            {
                return null;
            }
            try
            {
                connection.Open();
                SqlCommand sqlCommand = new SqlCommand(sql, connection);
                // The reader closes the connection when it is closed, so whoever receives it must
                // close it.
                SqlDataReader dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dataReader;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                errorMessage = ex.Message;
                // Closed only here, because on failure no reader exists to take over the
                // connection.
                connection.Close();
                return null;
            }
        }


        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string sql, out string errorMessage,int state=2)
        {
            errorMessage = "";
            if (String.IsNullOrEmpty(sql))
            {
                errorMessage = "sql语句为空";
                return -1;
            }
            // With the default state of 2, writes go to the output interface.
            SqlConnection connection = Connection(out errorMessage,state);
            if (connection == null)
            {
                return -1;
            }
            try
            {
                connection.Open();
                SqlCommand sqlCommand = new SqlCommand(sql, connection);
                // The count of affected rows. SqlCommand also returns -1 for statements that
                // change no rows, so an empty errorMessage is what marks success.
                int n = sqlCommand.ExecuteNonQuery();
                connection.Close();
                return n;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                errorMessage = ex.Message;
                connection.Close();
                return -1;
            }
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
            // Reads through the input interface. If the query fails, the reader is null and
            // errorMessage holds the reason.
            SqlDataReader reader = ExecuteReader(sql, out errorMessage, 1);
            return DataHelper.GetCount(reader, key);
        }

        /// <summary>
        /// 从数据库中获取列表数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static List<T> GetDataList<T>(string sql, out string errorMessage)
        {
            // Uses the same input-interface reader path as GetCount, so a failed query gives a
            // null reader and sets errorMessage.
            SqlDataReader reader = ExecuteReader(sql, out errorMessage, 1);
            return DataHelper.GetDataList<T>(reader);
        }
    }
}
