/*
 * Integration tests for GetTables and ConnectionDataBase. They run against a Python SQL Server
 * stub, which is seeded from tests/shop.sql and listens on port 14330. xUnit starts the stub once
 * per test class through the fixture and kills it when the class finishes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using AutoGenerationCode.DataBase;
using Xunit;

namespace AutoGenerationCode.Tests
{
    /// <summary>
    /// 启动 stubs/sqlserver.py，测试结束后关闭
    /// </summary>
    public class SqlServerStub : IDisposable
    {
        /// <summary>
        /// The port here must match the port argument passed to the stub script below.
        /// </summary>
        public const string ConnectionString = "Data Source=127.0.0.1,14330;User ID=sa;Password=sa";

        private Process process;

        public SqlServerStub()
        {
            ProcessStartInfo start = new ProcessStartInfo("python3", "stubs/sqlserver.py tests/shop.sql 14330");
            // Four levels above the test binary folder, so the relative paths to stubs/ and tests/
            // resolve from there.
            start.WorkingDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..");
            start.UseShellExecute = false;
            process = Process.Start(start);
            // Polls up to 100 times at 100 ms intervals, about ten seconds, until the port accepts
            // a TCP connection. If it never does, the constructor returns anyway and the tests
            // fail when they connect.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", 14330).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    public class GetTablesTests : IClassFixture<SqlServerStub>
    {
        [Fact]
        public void TableViewCollectionListsTheSchemaTables()
        {
            Dictionary<string, string> tables = new GetTables(SqlServerStub.ConnectionString).TableViewCollection();
            // Keys are sorted before comparing because Dictionary enumeration order is not
            // specified.
            Assert.Equal(new[] { "Customer", "Product" }, tables.Keys.OrderBy(k => k));
        }

        [Fact]
        public void ColumnsCollectionGivesNameTypeAndLength()
        {
            List<IColumn> columns = new GetTables(SqlServerStub.ConnectionString).ColumnsCollection("Product");
            // The " identity" suffix stays in DataType here. Length is 50 for nvarchar and 0 for
            // the int and datetime columns.
            Assert.Equal(new[] { "Product ID int identity 0", "Product Name nvarchar 50", "Product Created datetime 0" },
                columns.Select(c => c.TableName + " " + c.ColumnName + " " + c.DataType + " " + c.Length));
        }

        [Fact]
        public void MalformedConnectionStringThrowsOnlyWhenTheSqlRuns()
        {
            ConnectionDataBase conn = new ConnectionDataBase("not a connection string");
            // The constructor accepts the bad string; ThrowsAny passes for ArgumentException or
            // any derived type raised when the SQL runs.
            Assert.ThrowsAny<ArgumentException>(() => conn.ExecuteDataSet("sp_tables  null,'dbo'"));
        }
    }
}
