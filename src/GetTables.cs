/*
 * Reads table and column information from SQL Server through the sp_tables and sp_columns system
 * procedures. Each query shows errors in a message box instead of throwing and closes the
 * connection afterwards, so a failure leaves the caller with an empty or partial result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using AutoGenerationCode.DataBase;

namespace AutoGenerationCode
{
    /// <summary>
    /// 获得数据信息
    /// </summary>
    public class GetTables 
    {
        /// <summary>
        /// 数据库链接，构造函数需要链接字符串
        /// </summary>
        private ConnectionDataBase conn;

        public GetTables(string connectionString)
        {
            conn = new ConnectionDataBase(connectionString);
        }

        public Dictionary<string, string> TableViewCollection()
        {
            Dictionary<string, string> tables = new Dictionary<string, string>();

            try
            {
                DataSet ds = conn.ExecuteDataSet("sp_tables  null,'dbo'");

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Column 2 holds the name and column 3 the type; since only type TABLE is
                    // kept, every stored value is "TABLE".
                    if (row[2].ToString() != "dtproperties" && row[3].ToString() == "TABLE")
                    {
                        tables.Add(row[2].ToString(), row[3].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                conn.Close();
            }

            return tables;
        }

        public List<IColumn> ColumnsCollection(string tableName)
        {
            List<IColumn> columns = new List<IColumn>();

            try
            {
                // Single quotes are doubled so the name stays inside the N'...' literal; a null
                // name is sent as empty.
                DataSet ds = conn.ExecuteDataSet("sp_columns N'" + (tableName ?? string.Empty).Replace("'", "''") + "'");

                IColumn column;
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    column = new Column();
                    column.TableName = row[2].ToString();
                    column.ColumnName = row[3].ToString();
                    column.DataType = row[5].ToString();
                    // A length that fails to parse ends the loop, and the columns read so far are
                    // returned.
                    column.Length = int.Parse(row[7].ToString());

                    columns.Add(column);
                }

            }
            catch (Exception e) 
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                conn.Close();
            }

            return columns;
        }
    }
}
