/*
 * Describes one column by table name, column name, type text and length.
 */
namespace AutoGenerationCode
{
    public interface IColumn
    {
        string TableName { set; get; }
        
        string ColumnName { set; get; }

        string DataType { set; get; }
        
        int Length { set; get; }
    }
}
