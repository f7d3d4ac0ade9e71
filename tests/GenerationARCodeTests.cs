/*
 * xUnit tests for GenerationARCode. One test compares the whole generated class for three columns
 * with expected text. The other checks how each SQL type maps to a C# type in a single property.
 */
using System.Collections.Generic;
using Xunit;

namespace AutoGenerationCode.Tests
{
    public class GenerationARCodeTests
    {
        /// <summary>
        /// Only name and type are set; TableName stays null and Length stays 0.
        /// </summary>
        private static IColumn NewColumn(string name, string dataType)
        {
            Column column = new Column();
            column.ColumnName = name;
            column.DataType = dataType;
            return column;
        }

        [Fact]
        public void GreateCodeWritesTheWholeClass()
        {
            // "int identity" is the column expected to get the PrimaryKey attribute and the
            // Find(int ID) method, while the other two get Property().
            List<IColumn> columns = new List<IColumn> { NewColumn("ID", "int identity"), NewColumn("Name", "nvarchar"), NewColumn("Created", "datetime") };
            string code = new GenerationARCode().GreateCode("Shop", "Product", columns);
            // The generator emits CRLF, and the expected verbatim string is compared after turning
            // CRLF into "\n", so the check does not depend on this file's own line endings.
            Assert.Equal(@"using System;
using Castle.ActiveRecord;

#region 页面说明

// ==================================================
// Product
// ==================================================

#endregion

namespace Shop
{
    public class Product : ActiveRecordBase
    {

        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID
        {
            get;
            set;
        }

        [Property()]
        public string Name
        {
            get;
            set;
        }

        [Property()]
        public DateTime Created
        {
            get;
            set;
        }

        public static void DeleteAll()
        {
            ActiveRecordBase.DeleteAll(typeof(Product));
        }

        public static Product[] FindAll()
        {
            return ((Product[])(ActiveRecordBase.FindAll(typeof(Product))));
        }

        public static Product Find(int ID)
        {
            return ((Product)(ActiveRecordBase.FindByPrimaryKey(typeof(Product), ID)));
        }
    }
}", code.Replace("\r\n", "\n"));
        }

        [Fact]
        public void GreatePropertyConvertsTypesAndKeysOnlyIntIdentity()
        {
            // Pairs of SQL type name and expected C# type. "bigint identity" is included to show
            // that identity on a non-int type still yields a plain Property() attribute.
            string[,] rules = { { "bigint identity", "long" }, { "int", "int" }, { "smallint", "short" }, { "tinyint", "byte" },
                { "bit", "bool" }, { "money", "decimal" }, { "float", "double" }, { "real", "float" }, { "smalldatetime", "DateTime" },
                { "uniqueidentifier", "Guid" }, { "varbinary", "byte[]" }, { "ntext", "string" } };
            for (int i = 0; i < rules.GetLength(0); i++)
            {
                string property = new GenerationARCode().GreateProperty(NewColumn("X", rules[i, 0]));
                // Unlike the whole-class test, this one spells out the CRLF breaks and the
                // eight-space indent, so it checks the raw output.
                Assert.StartsWith("        [Property()]\r\n        public " + rules[i, 1] + " X\r\n", property);
            }
        }
    }
}
