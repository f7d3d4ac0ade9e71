/*
 * Builds the source text of one C# class for a table by concatenating, in a fixed order, the
 * strings returned by seven abstract hooks: using lines, description, namespace opening, class
 * opening, one property per column, methods and closing text. Subclasses write each piece and can
 * use the protected token properties as ready-made literal fragments. ConvertCSharpType gives them
 * the C# type name for a column's SQL type name. Nothing is stored between calls, so one instance
 * can generate several classes.
 */
using System.Collections.Generic;

namespace AutoGenerationCode
{
    /// <summary>
    /// 生成代码的基类
    /// </summary>
    public abstract class AbstractGenerationCode
    {
        /// <summary>
        /// Line break is always CRLF, whatever platform the generator runs on.
        /// </summary>
        protected string Wrap { get { return "\r\n"; } }

        /// <summary>
        /// One indentation level is four spaces, so two levels give the eight-space member indent.
        /// </summary>
        protected string Tab { get { return "    "; } }

        protected string Region { get { return "#region"; } }

        protected string Endregion { get { return "#endregion"; } }

        protected string Remark { get { return "// "; } }

        protected string Summary { get { return "=================================================="; } }

        protected string Namespace { get { return "namespace"; } }

        protected string LeftBraces { get { return "{"; } }

        protected string RigthBraces { get { return "}"; } }

        protected string LeftBrackets { get { return "("; } }

        protected string RightBrackets { get { return ")"; } }

        protected string Public { get { return "public"; } }

        protected string Class { get { return "class"; } }

        protected string Static { get { return "static"; } }

        protected string Void { get { return "void"; } }

        protected string Get { get { return "get"; } }

        protected string Set { get { return "set"; } }

        protected string Dot { get { return "."; } }

        protected string Typeof { get { return "typeof"; } }

        protected string Arr { get { return "[]"; } }

        protected string Return { get { return "return"; } }

        /// <summary>
        /// 生成整个类的代码
        /// </summary>
        public string GreateCode(string nameSpace, string tableName, IList<IColumn> columns)
        {
            // Starts as null; string concatenation treats null as empty, so after the first append
            // content holds exactly the using text.
            string content = null;
            content += GreateUsing();
            content += GreateDescription(tableName);
            content += GreateNameSpace(nameSpace);
            content += GreateBody(tableName);
            // Properties follow the list order; an empty list yields a class with no properties,
            // and a null list throws at the foreach.
            foreach (IColumn column in columns)
            {
                content += GreateProperty(column);
            }
            content += GreateMethod(tableName);
            content += GreateEnd();

            return content;
        }

        /// <summary>
        /// sp_columns 的类型名转为 C# 类型
        /// </summary>
        protected string ConvertCSharpType(string dataType)
        {
            // The " identity" suffix is stripped first, so "bigint identity" matches "bigint" and
            // returns "long". Matching is case-sensitive, any unlisted name such as "nvarchar" or
            // "ntext" falls to "string", and a null dataType throws NullReferenceException.
            switch (dataType.Replace(" identity", ""))
            {
                case "bigint": return "long";
                case "int": return "int";
                case "smallint": return "short";
                case "tinyint": return "byte";
                case "bit": return "bool";
                case "decimal": case "numeric": case "money": case "smallmoney": return "decimal";
                case "float": return "double";
                case "real": return "float";
                case "date": case "datetime": case "datetime2": case "smalldatetime": return "DateTime";
                case "uniqueidentifier": return "Guid";
                case "binary": case "varbinary": case "image": case "timestamp": return "byte[]";
                default: return "string";
            }
        }

        /// <summary>
        /// The hooks below are called by GreateCode in declaration order, and the results are
        /// joined with no separator, so each hook supplies its own line breaks.
        /// </summary>
        public abstract string GreateUsing();

        public abstract string GreateDescription(string tableName);

        public abstract string GreateNameSpace(string nameSpace);

        public abstract string GreateBody(string tableName);

        public abstract string GreateProperty(IColumn column);

        public abstract string GreateMethod(string tableName);

        public abstract string GreateEnd();
    }
}
