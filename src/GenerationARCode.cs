/*
 * Builds the text of a C# source file for a Castle ActiveRecord class from a table name and its
 * columns, one string per method for the caller to join. The pieces nest correctly only when used
 * in this order: using lines, description region, namespace header, class header, one property per
 * column, static methods, then GreateEnd. GreateNameSpace and GreateBody each open a brace that
 * only GreateEnd closes. Layout tokens such as Tab, Wrap and the braces come from
 * AbstractGenerationCode.
 */
using System;


namespace AutoGenerationCode
{
    /// <summary>
    /// 生成的代码是Active Record
    /// </summary>
    public class GenerationARCode : AbstractGenerationCode
    {
        /// <summary>
        /// Base class written after the colon of the generated class, and the receiver of the
        /// static calls written by GreateMethod.
        /// </summary>
        private string ActiveRecordBase { get { return "ActiveRecordBase"; } }

        private string DeleteAll { get { return "DeleteAll"; } }

        private string FindAll { get { return "FindAll"; } }

        private string FindByPrimaryKey { get { return "FindByPrimaryKey"; } }

        /// <summary>
        /// Serves both as the parameter name of the generated Find method and as the argument
        /// passed on to FindByPrimaryKey, so the two always match.
        /// </summary>
        private string Id { get { return "ID"; } }

        public GenerationARCode()
            : base()
        {

        }

        public override string GreateUsing()
        {
            // Starting from null works because C# string concatenation treats a null operand as
            // empty, so the first += yields just the literal.
            string content = null;
            content += "using System;";
            content += Wrap;
            content += "using Castle.ActiveRecord;";
            content += Wrap;
            content += Wrap;

            return content;
        }

        public override string GreateDescription(string tableName)
        {
            string content = null;
            content += Region;
            content += " 页面说明";
            content += Wrap;
            content += Wrap;
            content += Remark + Summary;
            content += Wrap;
            content += Remark + tableName;
            content += Wrap;
            content += Remark + Summary;
            content += Wrap;
            content += Wrap;
            content += Endregion;
            content = content + Wrap + Wrap;

            return content;
        }

        public override string GreateNameSpace(string nameSpace)
        {
            string content = null;
            content = content + Namespace + " " + nameSpace;
            content += Wrap;
            content += LeftBraces;
            content += Wrap;

            return content;
        }

        public override string GreateBody(string tableName)
        {
            string content = null;
            // The table name is used unchanged as the class name, and GreateMethod must be given
            // the same tableName to refer to this class.
            content = content + Tab + Public + " " + Class + " " + tableName + " : " + ActiveRecordBase;
            content += Wrap;
            content = content + Tab + LeftBraces;
            content = content + Wrap + Wrap;

            return content;
        }

        public override string GreateProperty(IColumn column)
        {
            string content = null;
            content = content + Tab + Tab;
            // Only the exact type text "int identity" becomes a native primary key; a plain "int"
            // column, or any other type, gets a Property attribute.
            if (column.DataType == "int identity")
            {
                content += "[PrimaryKey(PrimaryKeyType.Native)]";
            }
            else
            {
                content += "[Property()]";
            }
            content += Wrap;
            // The column name is used unchanged as the property name, and ConvertCSharpType maps
            // the database type text to the property type.
            content = content + Tab + Tab + Public + " " + ConvertCSharpType(column.DataType) + " " + column.ColumnName;
            content += Wrap;
            content = content + Tab + Tab + LeftBraces;
            content += Wrap;
            content = content + Tab + Tab + Tab + Get + ";";
            content += Wrap;
            content = content + Tab + Tab + Tab + Set + ";";
            content += Wrap;
            content = content + Tab + Tab + RigthBraces;
            content = content + Wrap + Wrap;

            return content;
        }

        public override string GreateMethod(string tableName)
        {
            string content = null;
            content = content + Tab + Tab + Public + " " + Static + " " + Void + " " + DeleteAll + LeftBrackets + RightBrackets;
            content += Wrap;
            content = content + Tab + Tab + LeftBraces;
            content += Wrap;
            content = content + Tab + Tab + Tab + ActiveRecordBase + Dot + DeleteAll + LeftBrackets + Typeof + LeftBrackets + tableName + RightBrackets + RightBrackets + ";";
            content += Wrap;
            content = content + Tab + Tab + RigthBraces;
            content = content + Wrap + Wrap;
            content = content + Tab + Tab + Public + " " + Static + " " + tableName + Arr + " " + FindAll + LeftBrackets + RightBrackets;
            content += Wrap;
            content = content + Tab + Tab + LeftBraces;
            content += Wrap;
            // The result of FindAll is cast to the type formed from tableName and Arr, which is
            // also this method's declared return type.
            content = content + Tab + Tab + Tab + Return + " " + LeftBrackets + LeftBrackets + tableName + Arr + RightBrackets + LeftBrackets + ActiveRecordBase + Dot + FindAll + LeftBrackets + Typeof + LeftBrackets + tableName + RightBrackets + RightBrackets + RightBrackets + RightBrackets + ";";
            content += Wrap;
            content = content + Tab + Tab + RigthBraces;
            content = content + Wrap + Wrap;
            content = content + Tab + Tab + Public + " " + Static + " " + tableName + " Find" + LeftBrackets + "int " + Id + RightBrackets;
            content += Wrap;
            content = content + Tab + Tab + LeftBraces;
            content += Wrap;
            content = content + Tab + Tab + Tab + Return + " " + LeftBrackets + LeftBrackets + tableName + RightBrackets + LeftBrackets + ActiveRecordBase + Dot + FindByPrimaryKey + LeftBrackets + Typeof + LeftBrackets + tableName + RightBrackets + ", " + Id + RightBrackets + RightBrackets + RightBrackets + ";";
            content += Wrap;
            content = content + Tab + Tab + RigthBraces;
            content += Wrap;

            return content;
        }

        public override string GreateEnd()
        {
            string content = null;
            // Closes first the class opened in GreateBody, then the namespace opened in
            // GreateNameSpace, with no Wrap after the last brace.
            content = content + Tab + RigthBraces;
            content += Wrap;
            content += RigthBraces;

            return content;
        }
    }
}
