/*
 * Plain holder for one column's table, name, SQL type name and length, exposed as IColumn.
 */
namespace AutoGenerationCode
{
    /// <summary>
    /// 字段信息
    /// </summary>
    public class Column : IColumn
    {
        public string TableName { set; get; }

        public string ColumnName { set; get; }

        public string DataType { set; get; }

        public int Length { set; get; }
    }
}
