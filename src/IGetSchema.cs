using System.Collections.Generic;
using AutoGenerationCode.DataBase;

namespace AutoGenerationCode
{
    /// <summary>
    /// 提供方法获得数据库信息，可以是任何数据库
    /// </summary>
    public interface IGetSchema
    {
        /// <summary>
        /// GetTables does not implement this interface and keeps its own private connection.
        /// </summary>
        ConnectionDataBase Conn { get; set; }
        /// <summary>
        /// 表集合
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> TableCollection();

        /// <summary>
        /// 得到字段信息
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        IList<IColumn> ColumnInfo(string tableName);
    }
}
