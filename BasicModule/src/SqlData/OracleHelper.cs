/*
 * Runs SQL text against an Oracle database chosen from local config, with state 1 selecting the
 * input interface and any other value the output interface. Queries go through a private reader
 * that only GetDataList and GetCount use, both on the input side. ExecuteNonQuery defaults to the
 * output side. Failures come back as null or -1, with the exception message in the error out
 * value.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Data;
using System.Windows;


namespace BasicModule.SqlData
{
    public class OracleHelper : DataHelper
    {
        /// <summary>
        /// The connection string uses DbDataSource with user and password only, with no host, port
        /// or database name. The connection is returned unopened, or null when config is missing.
        /// </summary>
        private static OracleConnection Connection(out string errorMg, int state)
        {
            var configSql = ConfigManager.Getstance().GetLocalConfigs(out errorMg);
            if (configSql == null)
            {
                return null;
            }
            Put putdata = configSql.OutputInterface;

            // Only 1 switches to the input interface; 2 and every other value keep
            // OutputInterface.
            switch (state)
            {
                case 1:
                    //链接Input
                    putdata = configSql.InputInterface;
                    break;
                default:
                    break;
            }

            string connValue = String.Format("Data Source={0};User Id={1};Password={2};",
                putdata.Data.DbDataSource,
                putdata.Data.DbUser,
                putdata.Data.DbPassword
            );
            OracleConnection Connection = new OracleConnection(connValue);
            return Connection;
        }

        /// <summary>
        /// 查询数据库
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private static OracleDataReader ExecuteReader(string sql, out string errorMessage, int state)
        {
            // On success the caller receives an open reader. Because of
            // CommandBehavior.CloseConnection, closing the reader closes the connection; this
            // method closes it itself only on failure.
            errorMessage = "";
            if (String.IsNullOrEmpty(sql))
            {
                errorMessage = "sql语句为空";
                return null;
            }
            OracleConnection connection = Connection(out errorMessage, state);
            if (connection == null)
            {
                return null;
            }
            try
            {
                connection.Open();
                OracleCommand sqlCommand = new OracleCommand(sql, connection);
                OracleDataReader dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dataReader;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                errorMessage = ex.Message;
                connection.Close();
                return null;
            }
        }


        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string sql, out string errorMessage, int state = 2)
        {
            // Returns the number of rows affected, or -1 for empty SQL, a missing config or any
            // exception, so 0 still means success with no rows changed.
            errorMessage = "";
            if (String.IsNullOrEmpty(sql))
            {
                errorMessage = "sql语句为空";
                return -1;
            }
            OracleConnection connection = Connection(out errorMessage, state);
            if (connection == null)
            {
                return -1;
            }
            try
            {
                connection.Open();
                OracleCommand sqlCommand = new OracleCommand(sql, connection);
                int n = sqlCommand.ExecuteNonQuery();
                sqlCommand.Dispose();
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
        /// 从数据库中获取列表数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static List<T> GetDataList<T>(string sql, out string errorMessage)
        {
            // Always reads from the input interface. A null reader from a failed query is passed
            // on to DataHelper as it is.
            OracleDataReader reader = ExecuteReader(sql, out errorMessage, 1);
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
            // Reads from the input interface, like GetDataList; key defaults to "total".
            OracleDataReader reader = ExecuteReader(sql, out errorMessage, 1);
            // The column read is the one named by key.
            return DataHelper.GetCount(reader, key);
        }

    }
}
