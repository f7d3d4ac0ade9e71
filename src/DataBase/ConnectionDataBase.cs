/*
 * Runs SQL text against SQL Server using a stored connection string and returns all result sets in
 * a DataSet; Close closes the last connection it created.
 */
using System.Data;
using System.Data.SqlClient;

namespace AutoGenerationCode.DataBase
{
    /// <summary>
    /// 数据库链接
    /// </summary>
    public class ConnectionDataBase
    {
        private string connectionString;

        private SqlConnection connection;

        public ConnectionDataBase(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// 执行 SQL，返回数据集
        /// </summary>
        public DataSet ExecuteDataSet(string sql)
        {
            DataSet ds = new DataSet();
            // Each call makes a new SqlConnection and overwrites the field, so Close reaches only
            // the most recent one. The connection string is first checked here, not in the
            // constructor, so a malformed string throws ArgumentException at this point.
            connection = new SqlConnection(connectionString);
            new SqlDataAdapter(sql, connection).Fill(ds);

            return ds;
        }

        public void Close()
        {
            if (connection != null)
            {
                connection.Close();
            }
        }
    }
}
