/*
 * Runs parameterised SQL against a SQL Server Compact database file, AppDatabase1.sdf, in the
 * directory of the executing assembly. All three query methods share one lazily created
 * connection. Each method builds a command on that connection, adds the caller's parameters, opens
 * the connection if it is closed, runs the command, then disposes the command and closes the
 * connection. ExecuteNonQuery differs from the others: instead of passing a failed execution to
 * the caller, it returns -1.
 */
using System;
using System.Data.SqlServerCe;
using System.Reflection;
using System.IO;
using System.Data;

namespace SmartDeviceProject_PD
{
    public class SFL
    {
        /// <summary>
        /// CodeBase gives the location the assembly was loaded from, so the database path follows
        /// the installed application directory.
        /// </summary>
        private static string AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase); 
        private static string constr = "Data Source= " + AppPath + "\\AppDatabase1.sdf;";
        private static SqlCeConnection _Conn = null;

        /// <summary>
        /// 获取数据库连接对象
        /// </summary>
        public static SqlCeConnection Conn
        {
            get
            {
                // The connection is created on first access and reused afterwards; the query
                // methods open and close it but never dispose it.
                if (_Conn == null)
                {
                    _Conn = new SqlCeConnection(constr);
                }

                return _Conn;
            }
            set
            {
                // Assigning a different connection redirects every later call, since each method
                // reads Conn each time it needs it.
                _Conn = value;
            }
        }

        public static DataSet ExecuteDataSet(string commandText, SqlCeParameter[] commandParameters)
        {
            SqlCeCommand cmd = Conn.CreateCommand();
            cmd.CommandText = commandText;
            // The parameter array must not be null, because foreach over a null array throws; pass
            // an empty array when there are no parameters.
            foreach (SqlCeParameter param in commandParameters)
            {
                cmd.Parameters.Add(param);
            }
            DataSet DataSet = new DataSet();
            // The connection is opened only when it is Closed, so a connection already open is
            // used as it is and still gets closed afterwards.
            if (Conn.State == ConnectionState.Closed)
            {
                Conn.Open();
            }
            SqlCeDataAdapter ada = new SqlCeDataAdapter(cmd);
            try
            {
                ada.Fill(DataSet);
            }
            finally
            {
                // Runs on both paths, so the connection is closed even when Fill fails.
                ada.Dispose();
                cmd.Dispose();
                Conn.Close();
            }
            // The DataSet stays usable after the connection closes, because Fill copies the rows
            // into it.
            return DataSet;
        }
        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        /// <param name="commandParameters">SQL参数数组</param>
        /// <returns>返回受影响的行数,出错时返回-1</returns>
        public static int ExecuteNonQuery(string commandText, SqlCeParameter[] commandParameters)
        {
            try
            {
                SqlCeCommand cmd = Conn.CreateCommand();
                cmd.CommandText = commandText;
                foreach (SqlCeParameter param in commandParameters)
                {
                    cmd.Parameters.Add(param);
                }

                if (Conn.State == ConnectionState.Closed)
                {
                    Conn.Open();
                }
                // Only failures of the execution itself are swallowed here; control then leaves
                // the finally block and reaches return -1.
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
                finally
                {
                    cmd.Dispose();
                    Conn.Close();
                }

            }
            catch (Exception)
            {
                // Errors raised before execution, such as creating the command or opening the
                // connection, reach the caller instead of producing -1.
                throw;
            }
            return -1;

        }
        /// <summary>
        /// 执行查询,返回第一行第一列
        /// </summary>
        /// <param name="commandText">SQL语句</param>
        /// <param name="commandParameters">SQL参数数组</param>
        /// <returns>返回一个对象</returns>
        public static object ExecuteScalar(string commandText, SqlCeParameter[] commandParameters)
        {

            SqlCeCommand cmd = Conn.CreateCommand();
            cmd.CommandText = commandText;
            foreach (SqlCeParameter param in commandParameters)
            {
                cmd.Parameters.Add(param);
            }
            if (Conn.State == ConnectionState.Closed)
            {
                Conn.Open();
            }
            object obj;
            try
            {
                // Returns the first column of the first row, or null when the query yields no
                // rows.
                obj = cmd.ExecuteScalar();
            }
            finally
            {
                // Runs on both paths, so the connection is closed even when the query fails.
                cmd.Dispose();
                Conn.Close();
            }
            return obj;

        }
    }
}
