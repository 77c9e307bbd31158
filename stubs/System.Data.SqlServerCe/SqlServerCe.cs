// Stand-in for SQL Server Compact (System.Data.SqlServerCe): only the members that SFL and DAL call,
// each handing its work on to SQLite through Mono.Data.Sqlite.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection
    {
        internal SqliteConnection Sqlite;

        /// <summary>
        /// Takes the Data Source of the connection string as a local path: without a "file:" prefix and
        /// with slashes for backslashes.
        /// </summary>
        public SqlCeConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string path = builder["Data Source"].ToString().Trim().Replace('\\', '/');
            if (path.StartsWith("file:"))
            {
                path = path.Substring("file:".Length);
            }
            // This stub keeps only Data Source and drops every other key, such as Password, which
            // SQL Server Compact applies; the file it opens is a SQLite database, not a Compact
            // one.
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = path;
            Sqlite = new SqliteConnection(sqlite.ConnectionString);
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(Sqlite.CreateCommand());
        }
    }

    public class SqlCeCommand : IDisposable
    {
        internal SqliteCommand Sqlite;

        /// <summary>
        /// SQL Server Compact's SqlCeCommand has public constructors, but here a command can only
        /// come from CreateCommand.
        /// </summary>
        internal SqlCeCommand(SqliteCommand sqlite)
        {
            Sqlite = sqlite;
            Parameters = new SqlCeParameterCollection(sqlite);
        }

        public string CommandText
        {
            get { return Sqlite.CommandText; }
            set { Sqlite.CommandText = value; }
        }

        public SqlCeParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            return Sqlite.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return Sqlite.ExecuteScalar();
        }

        public void Dispose()
        {
            Sqlite.Dispose();
        }
    }

    public class SqlCeParameterCollection
    {
        private SqliteCommand command;

        internal SqlCeParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        public SqlCeParameter Add(SqlCeParameter value)
        {
            command.Parameters.Add(value.Sqlite);
            return value;
        }
    }

    public class SqlCeParameter
    {
        internal SqliteParameter Sqlite;

        public SqlCeParameter(string parameterName, object value)
        {
            Sqlite = new SqliteParameter(parameterName, value);
        }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        private SqliteDataAdapter sqlite;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            sqlite = new SqliteDataAdapter(selectCommand.Sqlite);
        }

        public int Fill(DataSet dataSet)
        {
            return sqlite.Fill(dataSet);
        }

        public void Dispose()
        {
            sqlite.Dispose();
        }
    }
}
